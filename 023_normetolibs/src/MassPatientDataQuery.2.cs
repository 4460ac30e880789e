/*
 * Defines the nested Input and Output types of MassPatientDataQuery. Input names the tables, join
 * targets and retrieval modes a query can use, and holds a static cache slot for a column
 * collection per table. Output carries one typed list per table, plus the account id list and the
 * raw query data. Output.combine merges partial results into one destination: it puts the
 * destination lists into Id order, inserts each source's lists with the matching comparer, and
 * re-sorts the lists into the orders their field names describe. It then calls combineData and
 * sets success. A cancelled ThreadWrapper stops the merge between any two steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

using normeto.libs.MU;
using normeto.opti.utilities;

namespace normeto.libs
{
   public partial class MassPatientDataQuery
   {
      #region Classes
      public partial class Input
      {
         #region Enums
         public enum RetrievalType { AllData, Acctid }
         public enum JoinOnTable { Mcs, Invoice, TransPay, EhrFile, MuRecord_ePrescribe_Prescription }
         public enum RetrievalMethod { ReadRows, FillDataTable }
         /// <summary>
         /// Twenty tables, matched one-to-one by the cached column collection fields below and by
         /// every typed list in Output except the portal log list. Values are implicit, from
         /// Patients = 0 to Reminder = 19, so adding a member anywhere but the end renumbers the
         /// members after it.
         /// </summary>
         public enum RetrievalTable
         {
            Patients,
            Mcs,
            Mcrx,
            EhrFile,
            Appts,
            EmpSched,
            EmpSchedDay,
            Invoice,
            TransData,
            TransPay,
            FramePageData,
            ContactOrder,
            PatFile,
            PatientPortalCredentialLog,
            FileUsers_Local,
            MuRecord,
            MuRecord_File,
            MuRecord_SecureEmail,
            MuRecord_ePrescribe_Prescription,
            Reminder,
         }
         #endregion

         #region Variables
         //cached column collection
         private static bool colColl_patients_isInit = false;
         /// <summary>
         /// Each table has the same three fields: the flag above, this lock object and the
         /// collection below. All are static, so they are shared by every Input instance and
         /// thread. The flag starts false and the collection null, and the lock objects are
         /// readonly so every thread locking one locks the same instance.
         /// </summary>
         private static readonly object colColl_patients_lockObj = new object();
         private static SqlColumnCollection colColl_patients = null;
         private static bool colColl_mcs_isInit = false;
         private static readonly object colColl_mcs_lockObj = new object();
         private static SqlColumnCollection colColl_mcs = null;
         private static bool colColl_mcrx_isInit = false;
         private static readonly object colColl_mcrx_lockObj = new object();
         private static SqlColumnCollection colColl_mcrx = null;
         private static bool colColl_ehrFile_isInit = false;
         private static readonly object colColl_ehrFile_lockObj = new object();
         private static SqlColumnCollection colColl_ehrFile = null;
         private static bool colColl_appts_isInit = false;
         private static readonly object colColl_appts_lockObj = new object();
         private static SqlColumnCollection colColl_appts = null;
         private static bool colColl_empSched_isInit = false;
         private static readonly object colColl_empSched_lockObj = new object();
         private static SqlColumnCollection colColl_empSched = null;
         private static bool colColl_empSchedDay_isInit = false;
         private static readonly object colColl_empSchedDay_lockObj = new object();
         private static SqlColumnCollection colColl_empSchedDay = null;
         private static bool colColl_invoice_isInit = false;
         private static readonly object colColl_invoice_lockObj = new object();
         private static SqlColumnCollection colColl_invoice = null;
         private static bool colColl_transData_isInit = false;
         private static readonly object colColl_transData_lockObj = new object();
         private static SqlColumnCollection colColl_transData = null;
         private static bool colColl_transPay_isInit = false;
         private static readonly object colColl_transPay_lockObj = new object();
         private static SqlColumnCollection colColl_transPay = null;
         private static bool colColl_framePageData_isInit = false;
         private static readonly object colColl_framePageData_lockObj = new object();
         private static SqlColumnCollection colColl_framePageData = null;
         private static bool colColl_contactOrder_isInit = false;
         private static readonly object colColl_contactOrder_lockObj = new object();
         private static SqlColumnCollection colColl_contactOrder = null;
         private static bool colColl_patFile_isInit = false;
         private static readonly object colColl_patFile_lockObj = new object();
         private static SqlColumnCollection colColl_patFile = null;
         private static bool colColl_patPortalCredentialLog_isInit = false;
         private static readonly object colColl_patPortalCredentialLog_lockObj = new object();
         private static SqlColumnCollection colColl_patPortalCredentialLog = null;
         private static bool colColl_fileUsersLocal_isInit = false;
         private static readonly object colColl_fileUsersLocal_lockObj = new object();
         private static SqlColumnCollection colColl_fileUsersLocal = null;
         private static bool colColl_muRecord_isInit = false;
         private static readonly object colColl_muRecord_lockObj = new object();
         private static SqlColumnCollection colColl_muRecord = null;
         private static bool colColl_muRecordFile_isInit = false;
         private static readonly object colColl_muRecordFile_lockObj = new object();
         private static SqlColumnCollection colColl_muRecordFile = null;
         private static bool colColl_muRecordSecureEmail_isInit = false;
         private static readonly object colColl_muRecordSecureEmail_lockObj = new object();
         private static SqlColumnCollection colColl_muRecordSecureEmail = null;
         private static bool colColl_muRecordEprescribePrescription_isInit = false;
         private static readonly object colColl_muRecordEprescribePrescription_lockObj = new object();
         private static SqlColumnCollection colColl_muRecordEprescribePrescription = null;
         private static bool colColl_reminder_isInit = false;
         private static readonly object colColl_reminder_lockObj = new object();
         private static SqlColumnCollection colColl_reminder = null;
         #endregion
      }

      /// <summary>
      /// Holds a query result. Each list field's name gives the key order that combine leaves it
      /// in; for example, output_mcs_acctidAndStartDateTimeSorted_list ends sorted by account id
      /// then start time. All fields are public, and the list fields start null.
      /// </summary>
      public class Output
      {
         #region Variables
         /// <summary>
         /// Set to true only at the very end of the list overload of combine; a cancelled merge or
         /// an empty source list leaves it as it was.
         /// </summary>
         public bool success = false;
         /// <summary>
         /// combine neither reads nor merges queryDT or queryResultDs, so a merged destination
         /// keeps its own values for both.
         /// </summary>
         public DateTime? queryDT = null;
         public DataSet queryResultDs = null;
         /// <summary>
         /// Merged with NORMETOInt.CompareNormal and never re-sorted afterwards.
         /// </summary>
         public List<int> acctidList;
         public List<Patient> output_patient_acctidSorted_list;
         public List<MedComp> output_mcs_acctidAndStartDateTimeSorted_list;
         public List<MedComp> output_mcrx_acctidAndStartDateTimeSorted_list;
         public List<File> output_ehrFile_acctidAndMiscAndDateTimeSorted_list;
         public List<Schedule> output_appt_acctidAndDateTimeSorted_list;
         public List<EmpSched> output_empSched_empidAndLocidAndDaySorted_list;
         public List<EmpSchedDay> output_empSchedDay_empidAndLocidAndDaySorted_list;
         public List<Invoice> output_inv_acctidAndDateTimeSorted_list;
         public List<Trans> output_transData_invoiceIdAndTransIdSorted_list;
         public List<TransP> output_transPay_invoiceIdAndTransIdSorted_list;
         public List<FramePageData> output_framePageData_acctidAndFpidSorted_list;
         public List<ContactOrder> output_contactOrder_acctidAndOrderIdSorted_list;
         public List<PatFile> output_patFile_acctidAndDateTimeSorted_list;
         public List<PatientPortal_CredentialHistory_Log> output_patPortalCredentialLog_acctidAndDateTimeSorted_list;
         public List<FileUsers_Local> output_fileUsersLocal_acctidAndDateTimeSorted_list;
         public List<MeaningfulUse_Record> output_muRec_acctidAndDateTimeSorted_list;
         public List<MeaningfulUse_Record_File> output_muRecFile_acctidAndDateTimeSorted_list;
         public List<MeaningfulUse_Record_SecureEmail> output_muRecSecureEmail_acctidAndDateTimeSorted_list;
         public List<MeaningfulUse_Record_EprescribePrescription> output_muRecEprescribePrescription_acctidAndDateTimeSorted_list;
         public List<Reminder> output_reminder_acctidAndDateTimeSorted_list;
         /// <summary>
         /// combine does not merge this list, so after merging it holds only what the destination
         /// already had.
         /// </summary>
         public List<PatientLog_Web> output_patientLogPatientPortal_acctidAndDateTimeSortedList;
         #endregion

         #region Constructor
         public Output() { }
         #endregion

         #region Static Methods
         /// <summary>
         /// Single-source overload. A null destination is replaced with a new Output before the
         /// null-source check, so the caller gets a non-null destOutput back unless cancellation
         /// came first. A non-null source is wrapped in a one-item list and handed to the list
         /// overload.
         /// </summary>
         public static void combine(ref Output destOutput, Output sourceOutput, ThreadWrapper bwWrap)
         {
            if (ThreadWrapper.cancelled(bwWrap)) return;

            if (destOutput == null) destOutput = new Output();
            if (sourceOutput == null) return;
            combine(ref destOutput, new List<Output> { sourceOutput }, bwWrap);
         }

         /// <summary>
         /// Merges every source into destOutput in place; the sources' lists are read and inserted
         /// into the destination's. A cancellation returns at once, which can leave the destination
         /// half merged, with some lists still in Id order and success unchanged.
         /// </summary>
         public static void combine(ref Output destOutput, List<Output> sourceOutputList, ThreadWrapper bwWrap)
         {
            if (ThreadWrapper.cancelled(bwWrap)) return;

            if (destOutput == null) destOutput = new Output();
            // A null or empty source list returns after the destination exists but before any
            // sorting, so success is not set.
            if (!ValneVo.NotNullOrEmpty(sourceOutputList)) return;

            // The loop below inserts these lists with NORMETOObject.CompareId, but their stored
            // order is by account id and date. They are therefore first re-sorted by Id, so each
            // insert searches a list ordered by the same key it compares on.
            ValneVo.Sort(ref destOutput.output_mcs_acctidAndStartDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_mcrx_acctidAndStartDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_ehrFile_acctidAndMiscAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_appt_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_inv_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_patFile_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_patPortalCredentialLog_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            // fileUsersLocal is the exception here: its inserts use account, user type and refid,
            // so it is put into that order rather than Id order.
            ValneVo.Sort(ref destOutput.output_fileUsersLocal_acctidAndDateTimeSorted_list, FileUsers_Local.CompareAcctidAndUserTypeAndRefid());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_muRec_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_muRecFile_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_muRecSecureEmail_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_reminder_acctidAndDateTimeSorted_list, NORMETOObject.CompareId());

            if (ThreadWrapper.cancelled(bwWrap)) return;

            // Walks the sources from last to first, checking for cancellation before each one;
            // with sources [A, B], B's rows go in before A's. Each insert uses the comparer the
            // destination list is sorted by at that moment and passes false as its last argument.
            for (int i = ValneVo.getCount(sourceOutputList) - 1; i >= 0; i--)
            {
               if (ThreadWrapper.cancelled(bwWrap)) return;

               var sourceOutput = sourceOutputList[i];
               // acctidList and the patient list are inserted with account-based comparers and are
               // not re-sorted after the loop, so they stay in account order.
               ValneVo.InsertListIntoSortedList(ref destOutput.acctidList, sourceOutput.acctidList, NORMETOInt.CompareNormal(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_patient_acctidSorted_list, sourceOutput.output_patient_acctidSorted_list, Patient.CompareAcctid(), false);
               // Example: destination mcs rows with Ids 7 and 2 were put in Id order [2, 7] above.
               // A source row with Id 4 is inserted between them, giving [2, 4, 7]. The sort after
               // the loop then restores account and start-time order.
               ValneVo.InsertListIntoSortedList(ref destOutput.output_mcs_acctidAndStartDateTimeSorted_list, sourceOutput.output_mcs_acctidAndStartDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_mcrx_acctidAndStartDateTimeSorted_list, sourceOutput.output_mcrx_acctidAndStartDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_ehrFile_acctidAndMiscAndDateTimeSorted_list, sourceOutput.output_ehrFile_acctidAndMiscAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_appt_acctidAndDateTimeSorted_list, sourceOutput.output_appt_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_empSched_empidAndLocidAndDaySorted_list, sourceOutput.output_empSched_empidAndLocidAndDaySorted_list, EmpSched.CompareEmpidLocidDay(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_empSchedDay_empidAndLocidAndDaySorted_list, sourceOutput.output_empSchedDay_empidAndLocidAndDaySorted_list, EmpSchedDay.CompareEmpidLocidDay(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_inv_acctidAndDateTimeSorted_list, sourceOutput.output_inv_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_transData_invoiceIdAndTransIdSorted_list, sourceOutput.output_transData_invoiceIdAndTransIdSorted_list, Trans.CompareInvoiceIdAndTransId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_transPay_invoiceIdAndTransIdSorted_list, sourceOutput.output_transPay_invoiceIdAndTransIdSorted_list, TransP.CompareInvoiceIdAndTransId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_framePageData_acctidAndFpidSorted_list, sourceOutput.output_framePageData_acctidAndFpidSorted_list, FramePageData.CompareAcctidAndFpid(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_contactOrder_acctidAndOrderIdSorted_list, sourceOutput.output_contactOrder_acctidAndOrderIdSorted_list, FrameOrder.CompareAcctidAndOrderId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_patFile_acctidAndDateTimeSorted_list, sourceOutput.output_patFile_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_patPortalCredentialLog_acctidAndDateTimeSorted_list, sourceOutput.output_patPortalCredentialLog_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_fileUsersLocal_acctidAndDateTimeSorted_list, sourceOutput.output_fileUsersLocal_acctidAndDateTimeSorted_list, FileUsers_Local.CompareAcctidAndUserTypeAndRefid(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_muRec_acctidAndDateTimeSorted_list, sourceOutput.output_muRec_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_muRecFile_acctidAndDateTimeSorted_list, sourceOutput.output_muRecFile_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_muRecSecureEmail_acctidAndDateTimeSorted_list, sourceOutput.output_muRecSecureEmail_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list, sourceOutput.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
               ValneVo.InsertListIntoSortedList(ref destOutput.output_reminder_acctidAndDateTimeSorted_list, sourceOutput.output_reminder_acctidAndDateTimeSorted_list, NORMETOObject.CompareId(), false);
            }

            // After all inserts, the Id-ordered lists go back to the key orders their names state.
            // Invoices, patient files, credential logs, MU records and reminders use
            // CompareAcctidAndDateTimeAndId, while fileUsersLocal ends on
            // CompareAcctidAndDateTime.
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_mcs_acctidAndStartDateTimeSorted_list, MedComp.CompareAcctidAndStartDateTime());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_mcrx_acctidAndStartDateTimeSorted_list, MedComp.CompareAcctidAndStartDateTime());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_ehrFile_acctidAndMiscAndDateTimeSorted_list, File.CompareAcctidAndMiscAndDate());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_appt_acctidAndDateTimeSorted_list, Schedule.CompareAcctidAndDateTime());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_inv_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_patFile_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_patPortalCredentialLog_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_fileUsersLocal_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTime());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_muRec_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_muRecFile_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_muRecSecureEmail_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
            if (ThreadWrapper.cancelled(bwWrap)) return;
            ValneVo.Sort(ref destOutput.output_reminder_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
            if (ThreadWrapper.cancelled(bwWrap)) return;

            // combineData runs only once every list is in its final order, and success is set only
            // after it returns.
            combineData(ref destOutput, bwWrap);
            destOutput.success = true;
         }
         #endregion
      }
      #endregion
   }
}
