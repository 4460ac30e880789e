/*
 * Turns patient, appointment, medical-record and billing data into display strings, chosen by
 * negative field ids or by placeholder tokens, for exports and template text. getPatientFields
 * builds a fixed catalog of field ids and headings. getPatValues and getPatApptValues walk that
 * catalog and call getPatientValue for each id. Its switch reads from the passed patient,
 * insurances and referral arrays, or for some ids from the database. A CustomString_DataContainer
 * passed along caches those lookups, including lookups that found nothing, so a batch queries once
 * per account or id. getCustomPatString, getCustomApptString and getCustomPatStringBilling replace
 * tokens in template text, and most getters also return an audit-log wrapper describing the data
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using normeto.opti.utilities;
using normeto.opti.printing;
using System.ComponentModel;

namespace normeto.libs
{
   
   /// <summary>
   ///instead of all the getValue() functions, sometimes the value needs to be manipulated
   ///this is the linkedfields class that allows one a place to do that kind of thing
   /// </summary>
   public class LinkedFields
   {
      public static string portal_username = "Portal_Username";

      public static string portal_password = "Portal_Password";

      /// <summary>
      /// Patient field ids (the fid of the getPatientFields entries) that PatientValidator checks.
      /// </summary>
      public enum patientFields
      {
         /// <summary>
         /// Each value is the int fid that getPatientValue switches on; for example status (-45)
         /// reaches the case returning p.getMarital Status(), and publicity (-47) the newsletter
         /// flag rendered with bool.ToString().
         /// </summary>
         status = -45,             // Marital Status
         publicity = -47,          // Newsletter
         DocId = -176,             // Primary Care Doctor (pfields.primaryCareDoc)
         patient_home_phone = -5,  // Home Phone
         phone_2 = -33,            // Cell Phone
         phone_3 = -22,            // Work Phone
         portal_pwd_reset = -23,   // Other Phone
         birth_date = -7,          // DOB
         indivi_number = -10,      // First Name (no field of its own; closest)
         eligpatid = -8,           // Last Name (no field of its own; closest)
         employerid = -11,         // Employer School (pfields.Employer)
         professionalid = -28,     // Referral (pfields.Professional_Referral)
         employer_id = -27,        // Primary Doctor (pfields.empid)
         onlinePortal = -24,       // Email
         insid = -29,              // Insurance 1
         insid2 = -30,             // Insurance 2
         ins3_id = -31,            // Insurance 3
         ssn = -43,                // SSN
         sig_file = -48,           // Sig On File
         authorized = -49,         // HIPAA Sig On File
         optica_patient_id = -56,  // Account ID
         patplan_id = -57,         // Ins 1 ID
         group_number = -58,       // Ins 1 Policy Group
         suscriber_number = -72,   // Ins 1 SSN (the subscriber's)
         patplan_id2 = -73,        // Ins 2 ID
         patplan_id3 = -89,        // Ins 3 ID
         sex = -113,               // Patient Sex
         /// <summary>
         /// -209 is handled by the guarantor birthday case in getPatientValue, not by the insurance
         /// sub-field ranges, which stop at -104 and start again at -117.
         /// </summary>
         Dol = -209,               // GuarantorBirthday (no field of its own; closest)
         driver_license = -219,    // DriverLisc
         /// <summary>
         /// Two names share -219 here, so both compare equal to the same field id, and
         /// Enum.ToString for -219 may give either name.
         /// </summary>
         stat_id = -219            // no field of its own: lower end of the stat_id..driver_license range, DriverLisc only
      }
      /// <summary>
      /// Each pair is {column heading, template token}. getPatApptCols uses element 0, while
      /// getPatApptValue and getCustomApptString use element 1. getPatApptValue picks the value by
      /// the pair's position in this array, so reordering or inserting pairs changes which value a
      /// token produces, not just the column order.
      /// </summary>
      public static string [][] schedCustomStringVals = { new string[] {"Billing Codes","<bc>"},
                                        new string[] {"Descriptions","<desc>"},
                                        new string[] {"Type","<type>"},
                                        new string[] {"Time In","<ti>"},
                                        new string[] {"Time Out","<to>"},
                                        new string[] {"Total Time","<tt>"},
                                        new string[] {"Appt Status","<as>"},
                                        new string[] {"Flag","<fl>"},
                                        new string[] {"ApptNotes", "<ApptNotes>"},
                                        new string[] {"ApptAlerts", "<ApptAlerts>"},
                                        new string[] {"ApptDoctor", "<ApptDr>"},
                                        new string[] {"ApptTime", "<ApptTime>"},
                                        new string[] {"ApptDate", "<ApptDate>"},
                                        new string[] {"ApptTypeGFEFee", "<ApptTypeGFEFee>"},
                                        new string[] {"ApptTypeGFEDesc", "<ApptTypeGFEDesc>"},
                                        new string[] {"Marketing", "<Marketing>"} };

      /// <summary>
      /// Per-batch cache passed through the lookups below. Each cached lookup has a list of found
      /// objects kept sorted by account or id and a sorted list of ids whose lookup returned
      /// nothing. A hit in either list stops another database query for that account or id. Both
      /// lists start null and are filled by the ValneVo insert helpers.
      /// </summary>
      public class CustomString_DataContainer
      {
         /// <summary>
         /// Filled from admin.readPatientDefaults by getCustomPatString. The flag beside it records
         /// that the read happened, so a null result is cached too and is not read again.
         /// </summary>
         public string[][] patientDefaults = null;
         public bool hasRetrieved_patientDefaults = false;
         /// <summary>
         /// Schedule page defaults read once by getSchedDefs; like the other hasRetrieved flags,
         /// this separates "not read yet" from "read and got null".
         /// </summary>
         public string scheduleDefaults = null;
         public bool hasRetrieved_scheduleDefaults = false;
         /// <summary>
         /// Appointment types parsed once from the schedule defaults by getSchedApptTypes. After
         /// the first parse, later calls reuse this array even if they pass different defaults
         /// text.
         /// </summary>
         public ScheduleApptType[] schedApptTypeArr = null;
         public bool hasRetrieved_scheduleApptTypes = false;

         /// <summary>
         /// Insurances cached by insid for the "&lt;-29&gt;".."&lt;-218&gt;" tokens in
         /// getCustomPatString. The ignore list holds insids for which admin.getInsurance returned
         /// null.
         /// </summary>
         public List<Insurance> insList_idSorted = null;
         /// <summary>
         /// Sorted ids that were already looked up and not found; they are searched with
         /// CompareNormal and -1 as the not-found result.
         /// </summary>
         public List<int> insIdList_ignore_sorted = null;

         public List<Employee> empList_idSorted = null;
         public List<int> empIdList_ignore_sorted = null;

         /// <summary>
         /// Last exam date records for field -115, keyed by acctid; accounts with no exam found go
         /// into the ignore list below.
         /// </summary>
         public List<Record> lastExamDateRec_acctidSorted = null;
         public List<int> acctidList_lastExamDateRec_ignore_sorted = null;

         /// <summary>
         /// Past exam appointments for field -172, sorted by account and date/time when inserted,
         /// so the entries for one account sit together in date order.
         /// </summary>
         public List<Schedule> apptLastExamsList_acctidSorted = null;
         public List<int> acctidList_apptLastExams_ignore_sorted = null;

         /// <summary>
         /// Last appointment per account, shared by field -187 and the fallback step of the
         /// today's-provider fields -208 and -230.
         /// </summary>
         public List<Schedule> apptLastList_acctidSorted = null;
         public List<int> acctidList_apptLast_ignore_sorted = null;

         /// <summary>
         /// Next exam appointment per account, used by the today's-provider fields; an account with
         /// no next exam is kept in the ignore list.
         /// </summary>
         public List<Schedule> apptNextExamList_acctidSorted = null;
         public List<int> acctidList_apptNextExam_ignore_sorted = null;

         /// <summary>
         /// Last invoice per account, used for the diagnosis-code field -223.
         /// </summary>
         public List<Invoice> invLastList_acctidSorted = null;
         public List<int> acctidList_invLast_ignore_sorted = null;

         /// <summary>
         /// All drug allergy wrappers of each account, used by fields -168 and -170; an account
         /// with none goes into the ignore list.
         /// </summary>
         public List<drugallergyWrapper> drugAlrgWrapList_acctidSorted = null;
         public List<int> acctidList_drugAlrgWrap_ignore_sorted = null;

         /// <summary>
         /// Medication order wrappers per account for fields -169 and -171, cached the same way as
         /// allergies.
         /// </summary>
         public List<orderWrapper> medOrderWrapList_acctidSorted = null;
         public List<int> acctidList_medOrderWrapList_ignore_sorted = null;

         /// <summary>
         /// Last MedComp per account, used to find the last or today's provider when no MedComp
         /// array is passed in.
         /// </summary>
         public List<MedComp> mcsLastList_acctidSorted = null;
         public List<int> acctidList_mcsLast_ignore_sorted = null;

      }

      /// <summary>
      /// gets the patient values based on patient record (p), medcomp (mc)
      /// and insurances ins1, ins2 and ins3
      /// </summary>
      public static string[] getPatValues(Patient p, Employee emp, MedComp[] mc, Insurance ins1, Insurance ins2, Insurance ins3, string[] pro_ref_data,
                                          NORMETOAdmin admin, Insurance ins4, Insurance ins5, Insurance ins6, string[] prim_ref_data, bool getPortalInfo, CustomString_DataContainer dataCont,
                                          out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // Passes a null field array and a null grid export delegate. Table values then come back
         // as stored text, and checkbox detection relies on the template that getPatientValue
         // loads itself.
         return getPatValues(p, emp, mc, ins1, ins2, ins3, pro_ref_data, admin, ins4, ins5, ins6, prim_ref_data, null, null, getPortalInfo, dataCont, out alAddWrap);
      }

      public static string[] getPatValues(Patient p, Employee emp, MedComp[] mc, Insurance ins1, Insurance ins2, Insurance ins3, string[] pro_ref_data,
                                          NORMETOAdmin admin, Insurance ins4, Insurance ins5, Insurance ins6, string[] prim_ref_data, Field[] fieldArray, Field.gridExportTextDelegate exportData, bool getPortalInfo, CustomString_DataContainer dataCont,
                                          out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // Stays null unless the patient has a positive acctid and audit logging is on; the
         // per-field wrappers are merged rather than returned.
         alAddWrap = null;

         // The result lines up index for index with getPatientFields, so returnString[i] belongs
         // under the heading getPatCols gives at the same i.
         Field[] pat_fs = getPatientFields();
         string[] returnString = new string[pat_fs.Length];

         AuditLog_RecordAction.AddWrapper alAddWrapForCurItem = null;
         // Data type and sub data type lists gathered from every field's wrapper, so one combined
         // audit record can cover the whole row.
         List<NORMETOAdmin.DataType> dataTypeList = null;
         List<NORMETOAdmin.SubDataType> subDataTypeList = null;
         for (Int32 i = 0; i < pat_fs.Length; i++)
         {
            // The same dataCont is passed for every field, so lookups repeated across fields of
            // one patient, such as the employee for -27 and -228, hit the cache after the first
            // query.
            returnString[i] = getPatientValue(pat_fs[i].fid, p, emp, mc, ins1, ins2, ins3, pro_ref_data, admin, ins4, ins5, ins6, prim_ref_data, fieldArray, exportData, getPortalInfo, dataCont, out alAddWrapForCurItem);

            // Only the data types of each per-field wrapper are kept; the wrappers themselves are
            // dropped after this merge.
            if (alAddWrapForCurItem != null && alAddWrapForCurItem.auditLog != null)
            {
               ValneVo.AddValue(ref dataTypeList, alAddWrapForCurItem.auditLog.dataType);
               ValneVo.AddValuesFromOther(ref dataTypeList, alAddWrapForCurItem.auditLog.dataTypeList);
               ValneVo.AddValuesFromOther(ref subDataTypeList, alAddWrapForCurItem.auditLog.subDataTypeList);
            }
         }

         // A patient whose acctid is zero or negative gets no combined audit record even when
         // logging is enabled.
         if (p.acctid > 0 && AuditLog_Status.auditLogIsEnabled())
         {
            AuditLog_RecordAction arw = new AuditLog_RecordAction(p.acctid, null,
                                         false, null, null, AuditLog.tablenames.patients,
                                         0, null, NORMETOAdmin.DataType.Patient,
                                         NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None);
            // These lists may still be null if no field produced a wrapper; they are assigned as
            // gathered.
            arw.dataTypeList = dataTypeList;
            arw.subDataTypeList = subDataTypeList;
            // The description text is fixed and does not depend on which fields actually returned
            // values.
            arw.description = "Patient Demographics, MedComp data, last exam date from Invoice, last MedComp date, Drug Allergies, Medication History, and last Appointment type";
            alAddWrap = new AuditLog_RecordAction.AddWrapper(arw);
         }

         return returnString;
      }

      /// <summary>
      /// Resolves one of the 16 insurance sub-fields that outputIns lays out. c picks the insurance
      /// slot: 'a' to 'f' give number 0 to 5. num is the 1-based position in the block: 1 ID, 4
      /// primary flag, 5 to 13 insured details, 14 relationship. Positions without a case, such as
      /// 2, 3, 15 and 16, read the raw patient key built from c and a letter.
      /// </summary>
      private static string getInsVal(char c, int num, Patient p, out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         alAddWrap = null;

         // Zero-based insurance slot passed to the typed Patient getters; for example c = 'c'
         // gives number 2.
         Int32 number = c - 'a';
         // Only the insured-name case sets the audit wrapper; every other branch leaves it null.
         switch (num)
         {
            // Block position 1, catalog label "Ins n ID".
            case 1:
               return p.getMemberID(number);

            // Position 4 is labelled "Not Primary" in the catalog but renders the flag both ways,
            // "Primary" or "Not Primary".
            case 4:
               if (p.getIsPrimary(number))
                  return "Primary";
               return "Not Primary";

            // Position 5, the insured's name, is the only one that can fill alAddWrap.
            case 5:
               return p.getInsuredName(number, out alAddWrap);

            case 6:
               return p.getInsuredAddress(number);

            case 7:
               return p.getInsuredCity(number);

            case 8:
               return p.getInsuredState(number);

            case 9:
               return p.getInsuredZip(number);

            case 10:
               return p.getInsuredPhone(number);

            case 11:
               return p.getInsuredDOB(number);

            case 12:
               return p.getInsuredSex(number);

            case 13:
               return p.getInsuredEmployer(number);

            case 14:
               // The raw key is the slot letter plus 'a' + num. With c = 'a' and num 14 it is "a"
               // + 'o' = "ao", which holds the relationship code.
               int val = p.getIntValue(c.ToString() + ((char)(((int)'a') + num)));
               // Codes 0, 1 and 2 map to Self, Spouse and Child; any other value becomes "Other".
               switch (val)
               {
                  case 0:
                     return "Self";

                  case 1:
                     return "Spouse";

                  case 2:
                     return "Child";

                  default:
                     return "Other";
               }

            default:
               // Same key scheme for positions without a case: c = 'b', num 2 gives "b" + 'c' =
               // "bc", and num 16 gives "bq".
               return p.getValue(c.ToString() + ((char)(((int)'a') + num)));

         }
      }

      /// <summary>
      /// Accepts either a plain integer fid, which goes to the int overload, or digits followed by
      /// "a", which reads that fid straight from the MedComp array. medRecSettings is used only on
      /// the "a" path, to build an audit wrapper for a field it lists.
      /// </summary>
      public static string getPatientValue(string strfid, Patient p, Employee emp, MedComp[] mc, Insurance ins1, Insurance ins2, Insurance ins3,string[] pro_ref_data, 
                                          NORMETOAdmin admin, Insurance ins4, Insurance ins5, Insurance ins6, string[] prim_ref_data, Field[] fieldArray, Field.gridExportTextDelegate exportData, bool getPortal, DataBean.MedRecSettings medRecSettings, CustomString_DataContainer dataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // Reset first because several return paths below never set it.
         alAddWrap = null;

         // The int overload called here takes no medRecSettings, so integer ids never use them.
         if (Utilities.isInt(strfid))
            return getPatientValue(int.Parse(strfid), p, emp, mc, ins1, ins2, ins3, pro_ref_data, admin, ins4, ins5, ins6, prim_ref_data, fieldArray, exportData, getPortal, dataCont, out alAddWrap);
         else if (strfid.EndsWith("a"))
         {
            // Drops the trailing "a" before parsing, so "57a" becomes 57. Int32.Parse throws if
            // what is left is not a number.
            strfid = strfid.Substring(0, strfid.Length - 1);
            Int32 new_fid = Int32.Parse(strfid);
            // With no MedComp array there is nothing to read, so the "a" form returns an empty
            // string.
            if (mc == null)
               return "";
            // MedComps are searched in array order, and the first one returning a non-null value
            // wins, even when that value is an empty string.
            for (int i = 0; i < mc.Length; i++)
            {
               string strFromFid = mc[i].getValue(new_fid);
               if (strFromFid != null)
               {
                  // The audit wrapper needs medRecSettings and a field entry for new_fid in its
                  // fid-sorted list; otherwise the value is returned with a null wrapper.
                  if (medRecSettings != null)
                  {
                     Field f = new Field(new_fid);
                     // A binary-style search by fid, so fieldListFidSorted must be kept sorted by
                     // fid for a present field to be found.
                     Field medRecField = ValneVo.SearchList_GetFirstMatching(f, medRecSettings.fieldListFidSorted, Field.CompareFid());
                     if (medRecField != null)
                     {
                        List<Field> fieldList = new List<Field>(new Field[] { medRecField });
                        List<NORMETOAdmin.DataType> dataTypeList = null;
                        // Asks MedComp which data and sub data types this single field belongs to;
                        // dataTypeList comes back through the out parameter.
                        List<NORMETOAdmin.SubDataType> subDataTypeList = MedComp.getSubDataTypeListForFids(true, fieldList, null, out dataTypeList);

                        if (ValneVo.NotNullOrEmpty(dataTypeList))
                        {
                           // The first data type becomes the record's main type, and the full list
                           // is attached only when there is more than one.
                           AuditLog_RecordAction arw = new AuditLog_RecordAction(p.acctid, null, false, dataTypeList[0], NORMETOAdmin.DataActionType.None);
                           if (ValneVo.getCount(dataTypeList) > 1)
                              arw.dataTypeList = dataTypeList;

                           arw.subDataTypeList = subDataTypeList;
                           alAddWrap = new AuditLog_RecordAction.AddWrapper(arw);
                        }
                     }
                  }
                  // Returned whether or not an audit wrapper was built.
                  return strFromFid;
               }
            }
            return "";
         }
         // Neither an integer nor an "a"-suffixed id, for example "abc", gives an empty string.
         return "";
      }
      /// <summary>
      /// return the value associated with the fid passed in of the patient, medcomp, and other stuff
      /// this function can get called over and over again, so we want to limit any sequential queries
      /// to the database by caching them in the CustomString_DataContainer
      /// </summary>
      /// <param name="dataCont">CustomString_DataContainer.NEED to obtain a lock before calling this if running multiple threads</param>
      public static string getPatientValue(int fid, Patient p, Employee emp, MedComp[] mc, Insurance ins1, Insurance ins2, Insurance ins3, string[] pro_ref_data,
                                          NORMETOAdmin admin, Insurance ins4, Insurance ins5, Insurance ins6, string[] prim_ref_data, bool getportal, CustomString_DataContainer dataCont, 
                                          out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // Passes null for the field array and the grid export delegate, the same defaults the
         // first getPatValues overload uses.
         return getPatientValue(fid, p, emp, mc, ins1, ins2, ins3, pro_ref_data, admin, ins4, ins5, ins6, prim_ref_data, null, null, getportal, dataCont, out alAddWrap);
      }

      /// <param name="dataCont">CustomString_DataContainer.NEED to obtain a lock before calling this if running multiple threads</param>
      public static string getPatientValue(int fid, Patient p, Employee emp, MedComp[] mc, Insurance ins1, Insurance ins2, Insurance ins3, string[] pro_ref_data,
                                          NORMETOAdmin admin, Insurance ins4, Insurance ins5, Insurance ins6, string[] prim_ref_data, Field[] fieldArray, Field.gridExportTextDelegate gridExportText, bool getportal, CustomString_DataContainer dataCont,
                                          out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // Main resolver. Insurance sub-field ranges are handled before the switch, the switch
         // covers patient-level ids, and anything left over is read from the MedComp array.
         // dataCont is filled as a side effect of the database-backed cases.
         alAddWrap = null;

         // A null patient yields an empty string and no audit wrapper, before any id is examined.
         if(p == null)
            return string.Empty;

         // Ids -57 to -104 cover insurances 1 to 3, with 16 sub-fields each. For fid -73: fid + 57
         // = -16, -(-16) / 16 = 1 gives 'b', and -(-16 % 16) + 1 = 1 gives the ID. For fid -58: -1
         // / 16 = 0 gives 'a', and -(-1 % 16) + 1 = 2.
         if (fid < -56 && fid > -105)
            return getInsVal((char)('a' + (-(fid + 57) / 16)), -((fid + 57) % 16) + 1, p, out alAddWrap);

         // Ids -117 to -164 cover insurances 4 to 6; the added 3 shifts the slot letter to 'd'.
         // For fid -164: fid + 117 = -47, 47 / 16 = 2 gives 'f', and -(-47 % 16) + 1 = 16.
         if (fid < -116 && fid > -165)
            return getInsVal((char)('a' + (3 + (-(fid + 117) / 16))), -((fid + 117) % 16) + 1, p, out alAddWrap);

         // Read once and reused for the MedComp fallback after the switch.
         bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
         AuditLog_RecordAction arw = null;
         if (auditLogIsEnabled)
         {
            arw = new AuditLog_RecordAction(p.acctid, null, false, null, null, AuditLog.tablenames.patients, 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query);
            // Default wrapper for the switch cases, a demographics query on the patient table.
            // Cases that call a getter with out alAddWrap replace it with that getter's wrapper.
            arw.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
            alAddWrap = new AuditLog_RecordAction.AddWrapper(arw);
         }

         // Shared by every cached case: true means the account or id sits in an ignore list, so
         // the database is not asked again.
         bool hasRetrieved = false;
         List<Schedule> scheds;

         List<drugallergyWrapper> drugAlrgWrapList = null;
         List<orderWrapper> medOrderWrapList = null;
         StringBuilder sb = null;
         switch (fid)
         {
            #region pro_ref fids
            // Ids -35 to -40 and -190 to -197 index the 14-entry array built by getProRefVals: 0
            // address, 1 phone, 2 fax, 3 email, 4 NPI, 5 notes, 6 to 13 name parts. pro_ref_data
            // must hold those 14 entries whenever these ids are requested.
            case -35:
               return pro_ref_data[0];
            case -36:
               return pro_ref_data[1];
            case -37:
               return pro_ref_data[2];
            case -38:
               return pro_ref_data[3];
            case -39:
               return pro_ref_data[4];
            case -40:
               return pro_ref_data[5];
            // -190 to -197 continue the same array at index 6, the printed name, up to index 13,
            // the suffix.
            case -190:
               return pro_ref_data[6];
            case -191:
               return pro_ref_data[7];
            case -192:
               return pro_ref_data[8];
            case -193:
               return pro_ref_data[9];
            case -194:
               return pro_ref_data[10];
            case -195:
               return pro_ref_data[11];
            case -196:
               return pro_ref_data[12];
            case -197:
               return pro_ref_data[13];
            // -41 to -44 and the flags after them read straight from the patient with no lookups.
            case -41:
               return p.patient_title;
            case -42:
               return p.patient_suffix;
            case -43:
               return p.ssn;
            case -44:
               return p.getMisc2();
            case -45:
               return p.getMaritalStatus();
            case -46:
               // Boolean flags render as "True" or "False" through bool.ToString().
               return p.getSendStatements().ToString();
            case -47:
               return p.getNewsLetter().ToString();
            case -48:
               return p.getSig_On_File();
            case -49:
               return p.getHipaa_Sig();
            case -50:
               return p.getCourtesyDisc().ToString();
            case -51:
               return p.getApplyFinance().ToString();
            case -52:
               // Balances are formatted by displayMoney. -54 adds patient and insurance balances
               // before formatting, so 10.00 plus 5.50 shows as the display of 15.50.
               return NORMETOAdmin.displayMoney(p.balance, false);
            case -53:
               return NORMETOAdmin.displayMoney(p.ins_balance, false);
            case -54:
               return NORMETOAdmin.displayMoney(p.balance + p.ins_balance, false);
            case -55:
               // The billing name getter supplies its own audit wrapper in place of the default.
               return p.getBillName(out alAddWrap);
            case -56:
               StringBuilder accIdSb = new StringBuilder(p.getAcctid().ToString());
               // When the integration flag is on for the current user and the patient has an HL7
               // patient id from that integration, the id is appended after the account number, so
               // 1234 becomes "1234 - iMw ID: " followed by that id.
               if (EyecareLeadersSystem.SystemProp.IntegrationActiveForCurrentUser.Value && !String.IsNullOrEmpty(p.EyecareLeadersHl7PatientId))
                  accIdSb.Append(" - iMw ID: " + p.EyecareLeadersHl7PatientId);
               return accIdSb.ToString();
            // -105 to -112 and -206, -209, -210 are guarantor values. Only the guarantor name
            // returns a wrapper of its own.
            case -105:
               return p.getGuarantorName(out alAddWrap);
            case -106:
               return p.getGuarantorAddress1();
            case -107:
               return p.getGuarantorAddress2();
            case -108:
               return p.getGuarantorCity();
            case -109:
               return p.getGuarantorState();
            case -110:
               return p.getGuarantorZip();
            case -111:
               return p.getGuarantorHomePH();
            case -112:
               return p.getGuarantorWorkPH();
            case -206:
               return p.getGuarantorSex();
            case -209:
               return p.getGuarantorBirthday();
            case -210:
               return p.getGuarantorSSN();
            case -113:
               // patient_sex is a char, so the result is one character such as "F".
               return p.patient_sex.ToString();
            case -114:
               // Today's date, independent of the patient.
               return NORMETOAdmin.displayDate(DateTime.Today);
            case -115:
               // Cleared because only the database query below produces an audit record for this
               // field.
               alAddWrap = null;
               // Order of sources: the patient record's last_exam, then the cache, then
               // admin.getLastExamDate. When admin.ignoreLastExam is set, the cache and database
               // are skipped and a missing date shows "NO EXAM ON RECORD".
               DateTime? data = p.last_exam;
               if (data.HasValue)
                  return NORMETOAdmin.displayDate(data);
               else if (!admin.ignoreLastExam)
               {
                  //we could not find it in the patients record, so we need
                  //to find it in other places or the database
                  hasRetrieved = false;
                  Record lastExamDateRec = null;
                  if (dataCont != null)
                  {
                     // An account already in the ignore list had no exam the last time it was
                     // looked up, so no query runs.
                     hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_lastExamDateRec_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                     if (!hasRetrieved)
                     {
                        //if we have already found it, do not find it again, we only need to para
                        Record tempRec = new Record();
                        tempRec.acctid = new Nullable<int>(p.acctid);
                        // A cached Record for this acctid supplies the date; the Record search
                        // compares by acctid.
                        lastExamDateRec = ValneVo.SearchList_GetFirstMatching(tempRec, dataCont.lastExamDateRec_acctidSorted, Record.CompareAcctid());
                        if (lastExamDateRec != null)
                           data = lastExamDateRec.date;
                     }
                  }
                  //if we havn't got one yet and we havent tried to look for it yet
                  if (!hasRetrieved && lastExamDateRec == null)
                  {
                     // Reached only when the account is in neither cache list, or when no
                     // container was passed, in which case every call queries.
                     data = admin.getLastExamDate(p.acctid, out alAddWrap);
                     if (dataCont != null)
                     {
                        // A found date is cached as a Record with this acctid; a missing one adds
                        // the acctid to the ignore list, so later calls for the same account
                        // return the fallback text without querying.
                        if (data.HasValue)
                        {
                           lastExamDateRec = new Record();
                           lastExamDateRec.acctid = new Nullable<int>(p.acctid);
                           lastExamDateRec.date = data;
                           ValneVo.InsertIntoSortedList(ref dataCont.lastExamDateRec_acctidSorted, lastExamDateRec, Record.CompareAcctid());
                        }
                        else
                           ValneVo.InsertIntoSortedList(ref dataCont.acctidList_lastExamDateRec_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                     }
                  }
               }

               // Every path of this case ends here, formatting the date or showing the fallback
               // text.
               if (data.HasValue)
                  return NORMETOAdmin.displayDate(data);
               else
                  return "NO EXAM ON RECORD";

            case -116:
               // First and last name joined by a space, with the suffix added when it is not
               // empty, e.g. "Ann Lee" or "Ann Lee Jr". patient_suffix must not be null because
               // Equals is called on it.
               string toReturn = p.patient_first_name + " " + p.patient_last_name;
               if (!p.patient_suffix.Equals(""))
                  toReturn = toReturn + " " + p.patient_suffix;
               return toReturn;
            #endregion pro_ref fids
            case -34:
               // -34 to -22 continue with patient contact and insurance values; the false argument
               // is passed through to the patient getter.
               return p.getPrefType(false);
            case -33:
               // Phone fields are formatted with the generic phone display style.
               return Utilities.displayPhone(p.getCellPhone(), Utilities.DisplayPhoneType.Generic);
            case -32:
               return p.getInsNotes();
            case -31:
               // Insurance display names come from the Insurance objects passed in, and a missing
               // slot gives "". Slots 4 to 6 use -165 to -167 rather than continuing from -31.
               return (ins3 == null) ? "" : ins3.ToString();
            case -30:
               return (ins2 == null) ? "" : ins2.ToString();
            case -29:
               return (ins1 == null) ? "" : ins1.ToString();
            case -165:
               return (ins4 == null) ? "" : ins4.ToString();
            case -166:
               return (ins5 == null) ? "" : ins5.ToString();
            case -167:
               return (ins6 == null) ? "" : ins6.ToString();
            case -28:
               {
                  // The referral's printed name sits at pro_ref_data[6]; shorter or null arrays
                  // pass an empty name to p.getReferral.
                  string name = string.Empty;
                  if (pro_ref_data != null && pro_ref_data.Length > 6)
                     name = pro_ref_data[6];
                  return p.getReferral(name);
               }
            // -27 (doctor name) and -228 (initials) share one employee. A passed-in emp is used as
            // is; otherwise the patient's primary doctor empid is resolved through the employee
            // cache and then the database.
            case -228:
            case -27:
               if (emp == null)
               {
                  // An empid of zero or below means no primary doctor, so no lookup happens and
                  // the text below depends on the fid.
                  int primaryDrEmpId = p.getPrimaryDrEmpid();
                  if (primaryDrEmpId > 0)
                  {
                     hasRetrieved = false;
                     
                     if (dataCont != null)
                     {
                        // The ignore list holds empids for which getEmployee returned null; the
                        // same lists serve fields -207 and -208.
                        hasRetrieved = ValneVo.SearchList_GetFirstMatching(primaryDrEmpId, dataCont.empIdList_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                        if (!hasRetrieved)
                        {
                           Employee emp_bin = new Employee();
                           emp_bin.empid = primaryDrEmpId;
                           // Looks up a cached Employee by empid using a probe object that carries
                           // only the id.
                           emp = ValneVo.SearchList_GetFirstMatching(emp_bin, dataCont.empList_idSorted, Employee.CompareEmpid());
                        }
                     }
                     if (!hasRetrieved && emp == null)
                     {
                        // Reached only when the cache neither had the employee nor marked it as
                        // missing.
                        emp = NORMETOAdmin.Admin.getEmployee(primaryDrEmpId);
                        if (dataCont != null)
                        {
                           // The result is cached either way, so the next patient with the same
                           // doctor causes no query.
                           if (emp != null)
                              ValneVo.InsertIntoSortedList(ref dataCont.empList_idSorted, emp, Employee.CompareEmpid());
                           else
                              ValneVo.InsertIntoSortedList(ref dataCont.empIdList_ignore_sorted, primaryDrEmpId, NORMETOInt.CompareNormal(), -1);
                        }
                     }
                  }
               }

               // With no employee, -27 shows "No Primary Doctor" and -228 an empty string.
               if (emp == null)
               {
                  if (fid == -27)
                     return "No Primary Doctor";
                  else
                     return "";
               }

               // The doctor name uses the three-flag ToString format; initials come straight from
               // the employee.
               if (fid == -27)
                  return emp.ToString(true, false, true);
               else if (fid == -228)
                  return emp.initials;
               else
                  return "";
            case -26:
               return p.getOccupation();
            case -25:
               return p.getPrefInfo(false, false);
            case -24:
               return p.getEmailAddress();
            case -23:
               return p.getOtherPhone();
            case -22:
               return Utilities.displayPhone(p.patient_work_phone, Utilities.DisplayPhoneType.Generic);
            case -21:
               // -21 ("Full Address" in the catalog) and -15 ("Full Name") come from patient
               // getters that also return audit wrappers.
               return p.getPatientInfo(out alAddWrap);
            case -20:
               return p.patient_zip;
            case -19:
               return p.patient_state;
            case -18:
               return p.patient_city;
            case -17:
               return p.patient_address2;
            case -16:
               return p.patient_address1;
            case -15:
               // The name getter's wrapper replaces the default demographics wrapper.
               return p.getName(out alAddWrap);
            case -14:
               return p.patient_nickname;
            case -13:
               // Builds the name of the passed-in employee. A doctor gets "Dr. " first, and null
               // name parts are skipped, so a doctor with last name null and first "Ann" gives
               // "Dr. Ann" after Trim removes the trailing space.
               if (emp == null)
                  return "";
               string drName = "";
               if (emp.doctor)
                  drName = "Dr. ";
               if (emp.first != null)
                  drName = drName + emp.first + " ";
               if (emp.last != null) drName = drName + emp.last;
               return drName.Trim();
            case -12:
               // Raw patient keys: "GG", "q" and "N" back the catalog headings Misc1 Guardian,
               // Employer School and Alert Comments.
               return p.getValue("GG");
            case -11:
               return p.getValue("q");
            case -10:
               return p.patient_first_name;
            case -9:
               return p.patient_middle_name;
            case -8:
               return p.patient_last_name;
            case -7:
               return NORMETOAdmin.displayDate(p.birthday);
            case -6:
               return p.getBillingInfo(out alAddWrap);
            case -5:
               return Utilities.displayPhone(p.patient_home_phone, Utilities.DisplayPhoneType.Generic);
            case -4:
               return p.getValue("N");
            case -3:
               // Age text from the birthday; -229 calls the same helper with true, the "Age year
               // month" entry in the catalog.
               return NORMETOAdmin.getAgeStr(p.birthday, false);
            case -2:
               // Treats mc[0] as the current MedComp and shows its start date, or "" when no
               // MedComps are passed.
               return NORMETOArray.NotNullOrEmpty(mc) ? NORMETOAdmin.displayDate(mc[0].startDateTime) : string.Empty;
            case -1:
               // Cleared because a bare employee name carries no patient data to audit.
               alAddWrap = null;
               if (emp == null)
                  return "";
               return emp.ToString(true);
            case -168:
            // -168 and -170 share the allergy list; the last argument to getAllergyString is true
            // only for -170, the "Allergies Summary" entry.
            case -170:
               hasRetrieved = false;
               drugAlrgWrapList = null;
               if (dataCont != null)
               {
                  // An account in the ignore list had no allergies on an earlier lookup.
                  hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_drugAlrgWrap_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                  if (!hasRetrieved)
                  {
                     drugallergyWrapper tempDaw = new drugallergyWrapper();
                     tempDaw.acctid = p.acctid;
                     // Collects every cached wrapper for this acctid; a null result sends the call
                     // to the database below.
                     drugAlrgWrapList = ValneVo.SearchList_GetAllMatching(tempDaw, dataCont.drugAlrgWrapList_acctidSorted, NORMETOObject.CompareAcctid());
                  }
               }
               if (!hasRetrieved && drugAlrgWrapList == null)
               {
                  // Database read, reached only when the cache held nothing and did not mark the
                  // account as empty.
                  drugAlrgWrapList = drugallergyWrapper.retrieveFromDatabaseForAcctid(p.acctid, out alAddWrap);
                  if (dataCont != null)
                  {
                     // A non-empty list is merged into the acctid-sorted cache; an empty or null
                     // one adds the account to the ignore list.
                     if (ValneVo.NotNullOrEmpty(drugAlrgWrapList))
                        ValneVo.InsertListIntoSortedList(ref dataCont.drugAlrgWrapList_acctidSorted, drugAlrgWrapList, NORMETOObject.CompareAcctid(), true);
                     else
                        ValneVo.InsertIntoSortedList(ref dataCont.acctidList_drugAlrgWrap_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                  }
               }
               // The wrapper from this call replaces any wrapper set by the database read above.
               return drugallergyWrapper.getAllergyString(p.acctid, drugAlrgWrapList, true, fid == -170, out alAddWrap);
            case -169:
            // Medications follow the allergy pattern; the summary flag passed to
            // getMedicationString is true only for -171.
            case -171:
               hasRetrieved = false;
               if (dataCont != null)
               {
                  hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_medOrderWrapList_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                  if (!hasRetrieved)
                  {
                     orderWrapper tempOrder = new orderWrapper();
                     tempOrder.acctid = p.acctid;
                     medOrderWrapList = ValneVo.SearchList_GetAllMatching(tempOrder, dataCont.medOrderWrapList_acctidSorted, NORMETOObject.CompareAcctid());
                  }
               }
               if (!hasRetrieved && medOrderWrapList == null)
               {
                  // Database read of the account's medication orders; its wrapper is later
                  // replaced by the one from getMedicationString.
                  medOrderWrapList = orderWrapper.retrieveMedicationsFromDatabase(p.acctid, out alAddWrap);
                  if (dataCont != null)
                  {
                     if (ValneVo.NotNullOrEmpty(medOrderWrapList))
                        ValneVo.InsertListIntoSortedList(ref dataCont.medOrderWrapList_acctidSorted, medOrderWrapList, NORMETOObject.CompareAcctid(), true);
                     else
                        ValneVo.InsertIntoSortedList(ref dataCont.acctidList_medOrderWrapList_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                  }
               }
               // admin is passed through to the formatter, and the final bool selects summary
               // output.
               return orderWrapper.getMedicationString(p.acctid, medOrderWrapList, true, admin, fid == -171, out alAddWrap);
            // "Last Visit Date": scans the account's past exam appointments and shows the date of
            // the first one that is not deleted, not cancelled and whose showed flag is false, or
            // "No Visit On File".
            case -172:
               hasRetrieved = false;
               scheds = null;
               if (dataCont != null)
               {
                  // An account in this ignore list had no exam appointments before, so scheds
                  // stays null and the fallback text is returned.
                  hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_apptLastExams_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                  if (!hasRetrieved)
                  {
                     Schedule tempSched = new Schedule();
                     tempSched.acctid = p.acctid;
                     scheds = ValneVo.SearchList_GetAllMatching(tempSched, dataCont.apptLastExamsList_acctidSorted, NORMETOObject.CompareAcctid());
                     // The cache is sorted by account and then date/time, so reversing the matches
                     // lists them in the opposite order before the scan picks the first eligible
                     // entry.
                     ValneVo.reverse(scheds);
                  }
               }
               if (!hasRetrieved && scheds == null)
               {
                  // The database array is turned into a list and scanned in the order it comes
                  // back; it is not reversed.
                  scheds = NORMETOArray.ToList(admin.getLastExams(p.acctid, out alAddWrap), false);
                  if (dataCont != null)
                  {
                     // Cached with the account-and-date comparer, which produces the order the
                     // reverse step above relies on.
                     if (ValneVo.NotNullOrEmpty(scheds))
                        ValneVo.InsertListIntoSortedList(ref dataCont.apptLastExamsList_acctidSorted, scheds, Schedule.CompareAcctidAndDateTime(), true);
                     else
                        ValneVo.InsertIntoSortedList(ref dataCont.acctidList_apptLastExams_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                  }
               }
               if (ValneVo.NotNullOrEmpty(scheds))
               {
                  for (int i = 0; i < scheds.Count; i++)
                  {
                     // The first entry passing all three flag checks decides the date; later
                     // entries are not looked at.
                     if (!scheds[i].deleted && !scheds[i].cancelled && !scheds[i].showed)
                        return NORMETOAdmin.displayDate(scheds[i].date);
                  }
               }
               return "No Visit On File";
            case -173:
               return p.getValue(Patient.pfields.ins_notes);
            case -185:
            case -174:
               // -174 and -185 give the subject pronoun. A pronoun value such as "they/them/their"
               // is split on '/': part 0 for subject, 1 for object, 2 for possessive. -185
               // capitalizes, so it gives "They".
               string re = p.getValue(Patient.pfields.pronoun);
               if (!String.IsNullOrEmpty(re))
               {
                  string[] split = re.Split('/');
                  if (split.Length > 0)
                     return capitalizeFirstLetter(split[0], fid == -185);
               }
               // Without a stored pronoun, sex 'F' gives "she"; any other value, including
               // unknown, gives "he".
               if (p.patient_sex == 'F')
                  return capitalizeFirstLetter("she", fid == -185);
               return capitalizeFirstLetter("he", fid == -185);
            case -186:
            case -175:
               // Possessive pronoun for -175, and capitalized for -186; re is reused from the
               // declaration in the case above.
               re = p.getValue(Patient.pfields.pronoun);
               if (!String.IsNullOrEmpty(re))
               {
                  string[] splitPossessive = re.Split('/');
                  // With fewer than three parts the first part is used, so "she/her" yields "she"
                  // for this field.
                  if (splitPossessive.Length > 2)
                     return capitalizeFirstLetter(splitPossessive[2], fid == -186);
                  else
                     return capitalizeFirstLetter(splitPossessive[0], fid == -186);
               }
               if (p.patient_sex == 'F')
                  return capitalizeFirstLetter("her", fid == -186);
               return capitalizeFirstLetter("his", fid == -186);
            case -176:
               // "Primary Care Doctor": the printed name from prim_ref_data[6] when present and
               // non-empty, otherwise the raw primaryCareDoc value stored on the patient.
               string primCareName = "";
               if (prim_ref_data != null && prim_ref_data.Length > 6)
               {
                  primCareName = prim_ref_data[6];
                  if (!string.IsNullOrEmpty(primCareName))
                     return primCareName;
               }
               // Reached when prim_ref_data is null, has seven or fewer entries, or has an empty
               // printed name.
               return p.getValue(Patient.pfields.primaryCareDoc);
            case -177:
               // -177 to -182 and -198 to -205 index the same 14-entry layout as the referral ids,
               // built by getProRefInfo for the primary care doctor; prim_ref_data must be
               // non-null here.
               return prim_ref_data[0];
            case -178:
               return prim_ref_data[1];
            case -179:
               return prim_ref_data[2];
            case -180:
               return prim_ref_data[3];
            case -181:
               return prim_ref_data[4];
            case -182:
               return prim_ref_data[5];
            case -198:
               return prim_ref_data[6];
            case -199:
               return prim_ref_data[7];
            case -200:
               return prim_ref_data[8];
            case -201:
               return prim_ref_data[9];
            case -202:
               return prim_ref_data[10];
            case -203:
               return prim_ref_data[11];
            case -204:
               return prim_ref_data[12];
            case -205:
               return prim_ref_data[13];
            case -183:
               return p.getValue(Patient.pfields.onlineUserName);
            case -184:
               // -184 ("NA (old Portal Password)" in the catalog) resolves to an empty string.
               return "";
            case -189:
            case -188:
               // Object pronoun for -188, capitalized for -189: part 1 of the split, or part 0
               // when only one part exists, e.g. "they/them" gives "them".
               re = p.getValue(Patient.pfields.pronoun);
               if (!String.IsNullOrEmpty(re))
               {
                  string[] splitObject = re.Split('/');
                  // "xe" with no slash has one part, so the object form falls back to "xe".
                  if (splitObject.Length > 1)
                     return capitalizeFirstLetter(splitObject[1], fid == -189);
                  else
                     return capitalizeFirstLetter(splitObject[0], fid == -189);
               }
               if (p.patient_sex == 'F')
                  return capitalizeFirstLetter("her", fid == -189);
               return capitalizeFirstLetter("him", fid == -189);
            // "Last Appt Type": finds the account's last appointment through the cache or
            // admin.getLastAppt and maps its Typec through the appointment types parsed from the
            // schedule defaults.
            case -187:
               hasRetrieved = false;
               Schedule lastApptSched = null;
               if (dataCont != null)
               {
                  // This ignore list is shared with the today's-provider fallback, so either field
                  // can mark an account as having no last appointment.
                  hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_apptLast_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                  if (!hasRetrieved)
                  {
                     Schedule tempSched = new Schedule();
                     tempSched.acctid = p.acctid;
                     lastApptSched = ValneVo.SearchList_GetFirstMatching(tempSched, dataCont.apptLastList_acctidSorted, NORMETOObject.CompareAcctid());
                  }
               }

               if (!hasRetrieved && lastApptSched == null)
               {
                  // The database read and its wrapper happen only on a cache miss; a cache hit
                  // keeps the default demographics wrapper.
                  lastApptSched = admin.getLastAppt(p.acctid, out alAddWrap);
                  if (dataCont != null)
                  {
                     if (lastApptSched != null)
                        ValneVo.InsertIntoSortedList(ref dataCont.apptLastList_acctidSorted, lastApptSched, NORMETOObject.CompareAcctid());
                     else
                        ValneVo.InsertIntoSortedList(ref dataCont.acctidList_apptLast_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                  }
               }
               // No appointment, or a Typec of zero or below, gives an empty string without
               // reading the schedule defaults.
               if (lastApptSched == null)
                  return string.Empty;
               if (lastApptSched.Typec <= 0)
                  return string.Empty;
               // Defaults and parsed types are cached on dataCont after the first read, so later
               // patients reuse them.
               string schedDefs = getSchedDefs(admin, dataCont);
               ScheduleApptType[] apptsTypes = getSchedApptTypes(dataCont, schedDefs);
               return Schedule.getSchedType(apptsTypes, lastApptSched.Typec);
            // "Last Provider": the empid comes from mc[0] when MedComps are passed, otherwise from
            // the account's last MedComp found through the cache or database. It is then resolved
            // to a name through the passed emp or the employee cache.
            case -207:
               int empid = 0;
               // When MedComps are passed, mc[0].empid is used even if it is 0, which leads to "No
               // Previous Doctor" without a database check.
               if (NORMETOArray.NotNullOrEmpty(mc))
               {
                  empid = mc[0].empid;
               }
               else
               {
                  hasRetrieved = false;
                  MedComp mcLast = null;
                  if (dataCont != null)
                  {
                     hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_mcsLast_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                     if (!hasRetrieved)
                     {
                        MedComp tempMc = new MedComp();
                        tempMc.acctid = p.acctid;
                        mcLast = ValneVo.SearchList_GetFirstMatching(tempMc, dataCont.mcsLastList_acctidSorted, NORMETOObject.CompareAcctid());
                     }
                  }
                  if (!hasRetrieved && mcLast == null)
                  {
                     // The null argument is passed through as is; the wrapper from this read
                     // replaces the default.
                     mcLast = admin.getLastMedComp(p.acctid, null, out alAddWrap);
                     if (dataCont != null)
                     {
                        if (mcLast != null)
                           ValneVo.InsertIntoSortedList(ref dataCont.mcsLastList_acctidSorted, mcLast, NORMETOObject.CompareAcctid());
                        else
                           ValneVo.InsertIntoSortedList(ref dataCont.acctidList_mcsLast_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                     }
                  }
                  if (mcLast != null)
                     empid = mcLast.empid;
               }

               // An empid of 0 means no provider could be found.
               if (empid != 0)
               {
                  // A passed-in employee with the same id is used without a cache or database
                  // lookup.
                  if (emp != null && empid == emp.empid)
                     return emp.ToString(true, false, true);

                  hasRetrieved = false;
                  Employee empLast = null;
                  if (dataCont != null)
                  {
                     // The same employee cache and ignore list as the primary doctor case, keyed
                     // by empid.
                     hasRetrieved = ValneVo.SearchList_GetFirstMatching(empid, dataCont.empIdList_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                     if (!hasRetrieved)
                     {
                        Employee tempEmp = new Employee();
                        tempEmp.empid = empid;
                        empLast = ValneVo.SearchList_GetFirstMatching(tempEmp, dataCont.empList_idSorted, Employee.CompareEmpid());
                     }
                  }
                  if (!hasRetrieved && empLast == null)
                  {
                     empLast = NORMETOAdmin.Admin.getEmployee(empid);
                     if (dataCont != null)
                     {
                        if (empLast != null)
                           ValneVo.InsertIntoSortedList(ref dataCont.empList_idSorted, empLast, Employee.CompareEmpid());
                        else
                           ValneVo.InsertIntoSortedList(ref dataCont.empIdList_ignore_sorted, empid, NORMETOInt.CompareNormal(), -1);
                     }
                  }
                  if (empLast != null)
                     return empLast.ToString(true, false, true);
               }
               // Covers both a zero empid and an empid whose employee could not be loaded.
               return "No Previous Doctor";
            case -230:
            // Today's provider, in this order: a MedComp dated today, the next exam if it is
            // today, the last appointment if it is today, and finally the next exam on any date,
            // marked " (future appt.)". -230 shows the employee's customName when set.
            case -208:
               empid = 0;
               bool futureAppt = false;
               if (NORMETOArray.NotNullOrEmpty(mc))
               {
                  // The time of day is stripped so a MedComp started at 14:30 today equals
                  // DateTime.Today. startDateTime must have a value, because .Value is read
                  // directly.
                  DateTime mcDate = new DateTime(mc[0].startDateTime.Value.Year, mc[0].startDateTime.Value.Month, mc[0].startDateTime.Value.Day);
                  if (DateTime.Today.Equals(mcDate))
                     empid = mc[0].empid;
               }
               else
               {
                  // Only when no MedComps are passed is the last MedComp fetched. A passed mc[0]
                  // from another day leaves empid 0 without this lookup.
                  hasRetrieved = false;
                  MedComp mcLast = null;
                  if (dataCont != null)
                  {
                     hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_mcsLast_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                     if (!hasRetrieved)
                     {
                        MedComp tempMc = new MedComp();
                        tempMc.acctid = p.acctid;
                        mcLast = ValneVo.SearchList_GetFirstMatching(tempMc, dataCont.mcsLastList_acctidSorted, NORMETOObject.CompareAcctid());
                     }
                  }
                  if (!hasRetrieved && mcLast == null)
                  {
                     mcLast = admin.getLastMedComp(p.acctid, null, out alAddWrap);
                     if (dataCont != null)
                     {
                        if (mcLast != null)
                           ValneVo.InsertIntoSortedList(ref dataCont.mcsLastList_acctidSorted, mcLast, NORMETOObject.CompareAcctid());
                        else
                           ValneVo.InsertIntoSortedList(ref dataCont.acctidList_mcsLast_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                     }
                  }
                  if (mcLast != null)
                  {
                     DateTime mcLastDate = new DateTime(mcLast.startDateTime.Value.Year, mcLast.startDateTime.Value.Month, mcLast.startDateTime.Value.Day);
                     // A last MedComp from an earlier day does not count; empid stays 0 and the
                     // schedule checks follow.
                     if (DateTime.Today.Equals(mcLastDate))
                        empid = mcLast.empid;
                  }
               }

               // The schedule checks run only when no MedComp from today supplied a provider.
               if (empid == 0)
               {
                  hasRetrieved = false;
                  Schedule sched = null;
                  if (dataCont != null)
                  {
                     hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_apptNextExam_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                     if (!hasRetrieved)
                     {
                        Schedule tempSched = new Schedule();
                        tempSched.acctid = p.acctid;
                        sched = ValneVo.SearchList_GetFirstMatching(tempSched, dataCont.apptNextExamList_acctidSorted, NORMETOObject.CompareAcctid());
                     }
                  }
                  if (!hasRetrieved && sched == null)
                  {
                     // The next exam is looked up even when its date is not today, because the
                     // last step below may use it as a future appointment.
                     sched = admin.getNextExamSched(p.acctid, out alAddWrap);
                     if (dataCont != null)
                     {
                        if (sched != null)
                           ValneVo.InsertIntoSortedList(ref dataCont.apptNextExamList_acctidSorted, sched, NORMETOObject.CompareAcctid());
                        else
                           ValneVo.InsertIntoSortedList(ref dataCont.acctidList_apptNextExam_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                     }
                  }
                  // Equals matches only a date whose time part is midnight, as DateTime.Today is.
                  if (sched != null && sched.date != null && sched.date.Equals(DateTime.Today))
                  {
                     empid = sched.empid;
                  }

                  // The last appointment is the second choice, used only if the next exam is not
                  // today.
                  if (empid == 0)
                  {
                     hasRetrieved = false;
                     Schedule scheduleTimeAdded = null;
                     if (dataCont != null)
                     {
                        // Shares the last-appointment cache with field -187.
                        hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_apptLast_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                        if (!hasRetrieved)
                        {
                           Schedule tempSched = new Schedule();
                           tempSched.acctid = p.acctid;
                           scheduleTimeAdded = ValneVo.SearchList_GetFirstMatching(tempSched, dataCont.apptLastList_acctidSorted, NORMETOObject.CompareAcctid());
                        }
                     }
                     if (!hasRetrieved && scheduleTimeAdded == null)
                     {
                        scheduleTimeAdded = admin.getLastAppt(p.acctid, out alAddWrap);
                        if (dataCont != null)
                        {
                           if (scheduleTimeAdded != null)
                              ValneVo.InsertIntoSortedList(ref dataCont.apptLastList_acctidSorted, scheduleTimeAdded, NORMETOObject.CompareAcctid());
                           else
                              ValneVo.InsertIntoSortedList(ref dataCont.acctidList_apptLast_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                        }
                     }
                     if (scheduleTimeAdded != null && scheduleTimeAdded.date != null && scheduleTimeAdded.date.Equals(DateTime.Today))
                     {
                        empid = scheduleTimeAdded.empid;
                     }
                  }
                  // If nothing matched today, any next exam with a date supplies the provider and
                  // marks it as a future appointment.
                  if (sched != null && empid == 0 && sched.date != null)
                  {
                     empid = sched.empid;
                     futureAppt = true;
                  }
               }

               if (empid != 0)
               {
                  // A passed-in employee with the matching id is shown with the parameterless
                  // ToString, a different format from the one used for looked-up employees below.
                  if (emp != null && empid == emp.empid)
                     return emp.ToString();

                  hasRetrieved = false;
                  Employee empToday = null;
                  if (dataCont != null)
                  {
                     hasRetrieved = ValneVo.SearchList_GetFirstMatching(empid, dataCont.empIdList_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                     if (!hasRetrieved)
                     {
                        Employee tempEmp = new Employee();
                        tempEmp.empid = empid;
                        empToday = ValneVo.SearchList_GetFirstMatching(tempEmp, dataCont.empList_idSorted, Employee.CompareEmpid());
                     }
                  }
                  if (!hasRetrieved && empToday == null)
                  {
                     empToday = NORMETOAdmin.Admin.getEmployee(empid);
                     if (dataCont != null)
                     {
                        if (empToday != null)
                           ValneVo.InsertIntoSortedList(ref dataCont.empList_idSorted, empToday, Employee.CompareEmpid());
                        else
                           ValneVo.InsertIntoSortedList(ref dataCont.empIdList_ignore_sorted, empid, NORMETOInt.CompareNormal(), -1);
                     }
                  }
                  if (empToday != null)
                  {
                     // -208, or an employee without customName, gives the formatted name plus "
                     // (future appt.)" when the future fallback chose it; -230 with a customName
                     // returns that name alone.
                     if (fid == -208 || string.IsNullOrEmpty(empToday.customName))
                        return empToday.ToString(true, false, true) + ((futureAppt) ? " (future appt.)" : "");
                     else
                        return empToday.customName;
                  }
               }
               // Reached when every source came up empty or the employee could not be loaded.
               return "No Doctor Today";
            case -211:
               // Keeps the text from index 7 onward, so "123-45-6789" becomes "xxx-xx-6789". A
               // value shorter than 8 characters, or null, gives "".
               if (p.ssn == null || p.ssn.Length < 8)
                  return "";
               return "xxx-xx-" + p.ssn.Substring(7);
            case -212:

               // Guarantor SSN masked the same way, by dropping the first seven characters.
               string str = p.getGuarantorSSN();
               if (str == null || str.Length < 8)
                  return "";
               return "xxx-xx-" + str.Substring(7);
            case -213:
               // Abbreviations of the passed insurances, "" when a slot is null;
               // getCustomPatString handles the same ids itself, with a fallback to the full name.
               return ins1 == null ? "" : ins1.Abbreviation;
            case -214:
               return ins2 == null ? "" : ins2.Abbreviation;
            case -215:
               return ins3 == null ? "" : ins3.Abbreviation;
            case -216:
               return ins4 == null ? "" : ins4.Abbreviation;
            case -217:
               return ins5 == null ? "" : ins5.Abbreviation;
            case -218:
               return ins6 == null ? "" : ins6.Abbreviation;
            case -219:
               // Reads the stored driver's licence value; this is the id both -219 enum names
               // stand for.
               return p.getValue(Patient.pfields.dl);
            case -220:
               // On the ix GUI version -220 is computed hours from getApptHours; otherwise it is
               // the insurance allotment, matching the heading chosen in getPatientFields.
               if (CrystalGUI.currentVersion == CrystalGUI.Version.ix)
                  return getApptHours(p.acctid);
               // Index 0 is the first insurance slot, matching the "Allotment Ins 1" headings.
               return p.getPatientInsValue(Patient.ifields.p_allot, 0);
            case -221:
               return p.getPatientInsValue(Patient.ifields.p_allotEff, 0);
            case -222:
               return p.getPatientInsValue(Patient.ifields.p_allotExp, 0);
            // "Diagnosis Codes": reads the last invoice for the account through the cache or
            // database and lists the diagnosis codes parsed from its XML.
            case -223:
               Invoice inv = null;
               hasRetrieved = false;
               if (dataCont != null)
               {
                  hasRetrieved = ValneVo.SearchList_GetFirstMatching(p.acctid, dataCont.acctidList_invLast_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                  if (!hasRetrieved)
                  {
                     Invoice tempInv = new Invoice();
                     tempInv.acctid = p.acctid;
                     inv = ValneVo.SearchList_GetFirstMatching(tempInv, dataCont.invLastList_acctidSorted, NORMETOObject.CompareAcctid());
                  }
               }
               if (!hasRetrieved && inv == null)
               {
                  AuditLog_RecordAction.AddWrapper localAlAddWrap = null;
                  // The wrapper from this read goes to a local that is dropped, so alAddWrap still
                  // holds the default demographics wrapper.
                  inv = admin.getLastInvoice(p.acctid, out localAlAddWrap, null, null);
                  if (dataCont != null)
                  {
                     if (inv != null)
                        ValneVo.InsertIntoSortedList(ref dataCont.invLastList_acctidSorted, inv, NORMETOObject.CompareAcctid());
                     else
                        ValneVo.InsertIntoSortedList(ref dataCont.acctidList_invLast_ignore_sorted, p.acctid, NORMETOInt.CompareNormal(), -1);
                  }
               }
               // No invoice, or an invoice without codes, gives an empty string.
               if (inv == null)
                  return string.Empty;
               // Codes are joined with ", ", so two codes A and B show as "A, B".
               List<DiagCode> codes = Invoice.getDiags(inv.xml);
               if (codes == null || codes.Count == 0)
                  return string.Empty;
               sb = new StringBuilder();
               foreach (DiagCode dc in codes)
               {
                  if (sb.Length != 0)
                     sb.Append(", ");
                  sb.Append(dc.ToString());
               }

               return sb.ToString();
            case -224:
               // Company fields read admin.getComp() on each call without caching; c must not be
               // null.
               Company c = admin.getComp();
               return c.name;
            case -225:
               Company c1 = admin.getComp();
               string phone = c1.phone;
               // A phone value with several lines keeps only the first, so "555-1000\r\n555-2000"
               // becomes "555-1000".
               if (phone.Contains("\r\n"))
               {
                  string[] phones = phone.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                  if (phones.Length > 0)
                     return phones[0];
               }
               return phone;
            case -226:
               Company c2 = admin.getComp();
               return c2.address;
            case -227:
               // -227 (catalog: "Company Logo only richtextbox") resolves to an empty string.
               return string.Empty;
            case -229:
               // Same age helper as -3, called with true.
               return NORMETOAdmin.getAgeStr(p.birthday, true);
            case -231:
               return p.getValue(Patient.pfields.pronoun);
            case -236:
            case -235:
            case -234:
            case -233:
            case -232:
               // Next-appointment fields -232 to -236 query admin.getNextExamSched on each call,
               // without the cache used by the today's-provider fields.
               Schedule nextApptSched = admin.getNextExamSched(p.acctid, out alAddWrap);
               if (nextApptSched == null)
               {
                  // With no next appointment, type, details and both GFE fields show "None", while
                  // -236 shows the company address.
                  if (fid == -232 ||
                     fid == -233 ||
                     fid == -234 ||
                     fid == -235)
                     return "None";
                  // This is the only next-appointment id that still returns a value when no
                  // appointment exists.
                  if (fid == -236)
                  {
                     Company c4 = admin.getComp();
                     return c4.getAddress();
                  }
               }
               else
               {
                  // These four need the appointment types or the location; -233 needs only date
                  // and time and skips the defaults read.
                  if (fid == -232 || fid == -234 || fid == -235 || fid == -236)
                  {
                     string apptDef = getSchedDefs(admin, dataCont);
                     ScheduleApptType[] apptTypes = getSchedApptTypes(dataCont, apptDef);
                     if (fid == -232)
                        return Schedule.getSchedType(apptTypes, nextApptSched.Typec);
                     if (fid == -234)
                        return Schedule.getSchedTypeGFEFee(apptTypes, nextApptSched.Typec);
                     if (fid == -235)
                     {
                        return Schedule.getSchedTypeGFEDesc(apptTypes, nextApptSched.Typec);
                     }
                     if (fid == -236)
                     {
                        return admin.getLocationName(nextApptSched.locid);
                     }
                  }

                  // Details read as "<date> at <time>" using the display helpers.
                  if (fid == -233)
                     return NORMETOAdmin.displayDate(nextApptSched.date) + " at " + NORMETOAdmin.displayTime(nextApptSched.time);
               }
               // Reached only if a case above returns nothing, which the current branches do not
               // do for ids -232 to -236.
               return "";
            case -237:
               return p.getValue(Patient.pfields.pronunciation);
         }



         // Only ids with no case above get here, such as positive medical-record field ids. The
         // default demographics wrapper is dropped, and a MedComp wrapper is set only when a
         // field's value is formatted.
         alAddWrap = null;

         AuditLog_RecordAction.AddWrapper alAddWrapForAll = null;
         // Without MedComps there is nothing left to read, so an unmatched id gives "".
         if (mc == null)
            return string.Empty;

         // One MedComp-table wrapper shared by all iterations; only its sub data type list changes
         // per field.
         if (auditLogIsEnabled)
         {
            arw = new AuditLog_RecordAction(p.acctid, null, false, null, null, AuditLog.tablenames.mcs, 0, null, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None);
            arw.description = "MedComp data";
            alAddWrapForAll = new AuditLog_RecordAction.AddWrapper(arw);
         }

         // MedComps are tried in array order. A null or empty value moves on to the next, while
         // checkbox, table and picture values return at once.
         for (int i = 0; i < mc.Length; i++)
         {
            List<NORMETOAdmin.DataType> dataTypeList = null;
            List<NORMETOAdmin.SubDataType> subDataTypeList = null;
            string returnStr = mc[i].getValue(fid);

            // The template is loaded the first time it is needed and kept in the local fieldArray
            // for later iterations. If loading throws, fieldArray stays null and checkbox, table
            // and picture formatting are skipped.
            if (fieldArray == null)
            {
               try
               {
                  fieldArray = admin.getTemplate(NORMETOAdmin.MedRecDataType.All).getFields().ToArray();
               }
               catch (Exception)
               {
                  //well we tried
               }
            }

            // Checkbox fields render "1" as an underlined X in RTF and a null value as "___". A
            // null checkbox in the first MedComp returns "___" without looking at later ones.
            if (returnStr == null || returnStr == "1")
            {
               if (fieldArray != null)
               {
                  Field f = getField(fieldArray, fid);
                  // getField scans linearly and takes the first entry with this fid.
                  if (f != null && f.type == Field.FieldType.checkbox)
                  {
                     if (returnStr == "1")
                        return @"\ul_X_\ul0";
                     return "___";
                  }
               }
            }

            // Formatting and audit data need both a stored value and a known field; otherwise the
            // raw value is returned.
            if (returnStr != null && fieldArray != null)
            {
               Field field = getField(fieldArray, fid);
               if (field != null)
               {
                  // Values starting with "<TBL>" are table data that the export delegate renders
                  // from the field's data definition. Without a delegate they are returned raw.
                  if (returnStr.StartsWith("<TBL>") && gridExportText != null)
                  {
                     subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>(new Field[] { field }), null, out dataTypeList);
                     if (AuditLog_Status.auditLogIsEnabled() && alAddWrapForAll != null && alAddWrapForAll.auditLog != null)
                     {
                        alAddWrapForAll.auditLog.subDataTypeList = subDataTypeList;
                        alAddWrap = alAddWrapForAll;
                     }
                     // The table branch sets the audit wrapper before returning, because it skips
                     // the shared assignment below.
                     return gridExportText(field.data, returnStr);
                  }
                  else if (field.type == Field.FieldType.picture)
                  {
                     // An empty or "0" picture value shows a placeholder built from the field's
                     // link and link_row; otherwise the stored id shows, e.g. "[Picture 17]".
                     if (String.IsNullOrEmpty(returnStr) || returnStr.Equals("0"))
                        return "[Picture 0-" + field.link + field.link_row + "]";
                     return "[Picture " + returnStr + "]";
                  }

                  // Data and sub data types of this one field, used for the audit wrapper below.
                  subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>(new Field[] { field }), null, out dataTypeList);
               }

               // For a value whose fid is not in fieldArray, subDataTypeList is still null and is
               // assigned as null.
               if (AuditLog_Status.auditLogIsEnabled() && alAddWrapForAll != null && alAddWrapForAll.auditLog != null)
               {
                  alAddWrapForAll.auditLog.subDataTypeList = subDataTypeList;
                  alAddWrap = alAddWrapForAll;
               }
            }
            // An empty string is not returned here, so the next MedComp is tried.
            if (returnStr != null && returnStr.Length > 0)
               return returnStr;
         }
         // No MedComp had a non-empty value.
         return string.Empty;
      }

      /// <summary>
      /// Returns the schedule page defaults. With a container it reads them once and keeps the
      /// result, even null, through the hasRetrieved flag; without a container it reads them on
      /// every call.
      /// </summary>
      private static string getSchedDefs(NORMETOAdmin admin, CustomString_DataContainer dataCont)
      {
         string schedDefs = null;
         if (dataCont != null)
         {
            // The flag, not a null check, decides whether to read, so a null result is not read
            // again.
            if (!dataCont.hasRetrieved_scheduleDefaults)
            {
               schedDefs = dataCont.scheduleDefaults = admin.readSchedPageDefs();
               dataCont.hasRetrieved_scheduleDefaults = true;
            }
            else
               schedDefs = dataCont.scheduleDefaults;
         }
         else if (schedDefs == null)
            schedDefs = admin.readSchedPageDefs();
         // Both branches above yield the read or cached value.
         return schedDefs;
      }

      /// <summary>
      /// Parses appointment types once per container. Later calls return the cached array and
      /// ignore the schedDefs passed in.
      /// </summary>
      private static ScheduleApptType[] getSchedApptTypes(CustomString_DataContainer dataCont, string schedDefs)
      {
         ScheduleApptType[] apptsTypes = null;
         if (dataCont != null)
         {
            // Set together with the array, so an empty or null parse result is cached too.
            if (!dataCont.hasRetrieved_scheduleApptTypes)
            {
               apptsTypes = dataCont.schedApptTypeArr = ScheduleApptType.getScheduleApptTypes(schedDefs);
               dataCont.hasRetrieved_scheduleApptTypes = true;
            }
            else
               apptsTypes = dataCont.schedApptTypeArr;
         }
         else
            apptsTypes = ScheduleApptType.getScheduleApptTypes(schedDefs);
         return apptsTypes;
      }

      /// <summary>
      /// Upper-cases only the first character when cap is true, e.g. "he" becomes "He". Null or
      /// empty input gives "".
      /// </summary>
      private static string capitalizeFirstLetter(string temp, bool cap)
      {
         if (string.IsNullOrEmpty(temp))
            return "";
         // char.ToUpper follows the current culture; the rest of the string is left unchanged.
         if (cap)
            return char.ToUpper(temp[0]) + temp.Substring(1);
         return temp;

      }
      /// <summary>
      /// gets medrecfield that is in fs array with the corresponding fid passed in
      /// </summary>
      private static Field getField(Field[] fs, int fid)
      {
         // Linear search; when several entries share a fid, the first one wins.
         for (int i = 0; i < fs.Length; i++)
            if (fs[i].fid == fid)
               return fs[i];
         return null;
      }

      /// <summary>
      /// Totals billing-code time over the account's non-void invoice transactions, then subtracts
      /// the duration of each appointment with a doctor or optician. Each term is divided by 60
      /// with integer division, so the result can be negative.
      /// </summary>
      private static string getApptHours(int acctid)
      {
         AuditLog_RecordAction.AddWrapper alAddWrap_bin;
         AuditLog_RecordAction.AddWrapper alAddWrap_bin2;
         AuditLog_RecordAction.AddWrapper alAddWrap_bin3;
         // The audit wrappers of these reads are not used; the result is only a number.
         Invoice[] invs = NORMETOAdmin.Admin.getInvoices(acctid, null, true, out alAddWrap_bin, out alAddWrap_bin2, out alAddWrap_bin3);
         Billing[] bills = NORMETOAdmin.Admin.getBills(true);
         Employee[] emps = NORMETOAdmin.Admin.getAllEmps(false);
         long total = 0;
         // Each term is divided by 60 before adding. Billing times 30 and 30 therefore add 0,
         // while 90 adds 1.
         for (int i = 0; i < invs.Length; i++)
         {
            for (int j = 0; j < invs[i].trans.Count; j++)
            {
               Trans tran = invs[i].trans[j];
               if (tran.isVoid())
                  continue;

               // Transactions whose billing code is unknown or has zero time add nothing.
               Billing b = Billing.getBill(bills, tran.bc);
               if (b == null || b.time == 0)
                  continue;
               total += b.time / 60;
            }
         }

         AuditLog_RecordAction.AddWrapper sched_alAddWrap = null;
         // invs and scheds are indexed without null checks, so both reads must return arrays.
         Schedule[] scheds = NORMETOAdmin.Admin.getScheds(acctid, out sched_alAddWrap);
         for (int i = 0; i < scheds.Length; i++)
         {
            Employee e = getEmployee(emps, scheds[i].empid);
            if (e == null)
               continue;
            // Appointments with an unknown employee, or one who is neither doctor nor optician,
            // are not subtracted.
            if (!e.doctor && !e.optician)
               continue;

            // Same integer division per appointment: a duration of 45 subtracts 0, and 120
            // subtracts 2.
            total -= scheds[i].duration / 60;
         }

         // Plain integer text such as "3" or "-1".
         return total.ToString();
      }

      /// <summary>
      /// Builds the catalog of patient fields: the array index fixes the column order, and the fid
      /// picks the value in getPatientValue. Every slot from 0 to 233 is filled, because callers
      /// read pat_fs[i].fid for every index. Adding a field means raising the size and filling the
      /// new index.
      /// </summary>
      public static Field[] getPatientFields()
      {
         // The size must equal the number of slots filled below; an unfilled slot would be null.
         Field[] to_return = new Field[234];
         // The Field constructor takes the fid first and the heading text sixth; the other
         // arguments are the same for every entry.
         to_return[0] = new Field(-10, false, 0, 0, 0, "First Name", false);
         to_return[1] = new Field(-9, false, 0, 0, 0, "Middle Name", false);
         to_return[2] = new Field(-8, false, 0, 0, 0, "Last Name", false);
         to_return[3] = new Field(-14, false, 0, 0, 0, "Nickname", false);
         to_return[4] = new Field(-15, false, 0, 0, 0, "Full Name", false);
         to_return[5] = new Field(-16, false, 0, 0, 0, "Address1", false);
         to_return[6] = new Field(-17, false, 0, 0, 0, "Address2", false);
         to_return[7] = new Field(-18, false, 0, 0, 0, "City", false);
         to_return[8] = new Field(-19, false, 0, 0, 0, "State", false);
         to_return[9] = new Field(-20, false, 0, 0, 0, "Zipcode", false);
         to_return[10] = new Field(-21, false, 0, 0, 0, "Full Address", false);
         to_return[11] = new Field(-6, false, 0, 0, 0, "Billing Address", false);
         to_return[12] = new Field(-7, false, 0, 0, 0, "DOB", false);
         to_return[13] = new Field(-3, false, 0, 0, 0, "Age", false);
         to_return[14] = new Field(-5, false, 0, 0, 0, "Home Phone", false);
         to_return[15] = new Field(-22, false, 0, 0, 0, "Work Phone", false);
         to_return[16] = new Field(-33, false, 0, 0, 0, "Cell Phone", false);
         to_return[17] = new Field(-23, false, 0, 0, 0, "Other Phone", false);
         to_return[18] = new Field(-24, false, 0, 0, 0, "Email", false);
         to_return[19] = new Field(-25, false, 0, 0, 0, "Preferred Contact", false);
         to_return[20] = new Field(-34, false, 0, 0, 0, "Preferred Contact Type", false);
         to_return[21] = new Field(-26, false, 0, 0, 0, "Occupation", false);
         to_return[22] = new Field(-11, false, 0, 0, 0, "Employer School", false);
         to_return[23] = new Field(-12, false, 0, 0, 0, "Misc1 Guardian", false);
         to_return[24] = new Field(-27, false, 0, 0, 0, "Primary Doctor", false);
         to_return[25] = new Field(-228, false, 0, 0, 0, "Primary Doctor Initials", false);
         to_return[26] = new Field(-28, false, 0, 0, 0, "Referral", false);


         // Only insurances 1 to 3 have name fields here; 4 to 6 are added at 115 to 117 with ids
         // -165 to -167.
         to_return[27] = new Field(-29, false, 0, 0, 0, "Insurance 1", false);
         to_return[28] = new Field(-30, false, 0, 0, 0, "Insurance 2", false);
         to_return[29] = new Field(-31, false, 0, 0, 0, "Insurance 3", false);

         to_return[30] = new Field(-32, false, 0, 0, 0, "Insurance Notes", false);

         to_return[31] = new Field(-4, false, 0, 0, 0, "Alert Comments", false);
         to_return[32] = new Field(-35, false, 0, 0, 0, "Pro Ref Address", false);
         to_return[33] = new Field(-36, false, 0, 0, 0, "Pro Ref Phone", false);
         to_return[34] = new Field(-37, false, 0, 0, 0, "Pro Ref Fax", false);
         to_return[35] = new Field(-38, false, 0, 0, 0, "Pro Ref Email", false);
         to_return[36] = new Field(-39, false, 0, 0, 0, "Pro Ref NPI", false);
         to_return[37] = new Field(-40, false, 0, 0, 0, "Pro Ref Notes", false);
         to_return[38] = new Field(-41, false, 0, 0, 0, "Title", false);
         to_return[39] = new Field(-42, false, 0, 0, 0, "Suffix", false);
         to_return[40] = new Field(-43, false, 0, 0, 0, "SSN", false);
         to_return[41] = new Field(-44, false, 0, 0, 0, "Misc2", false);
         to_return[42] = new Field(-45, false, 0, 0, 0, "Marital Status", false);
         to_return[43] = new Field(-46, false, 0, 0, 0, "Send Statements", false);
         to_return[44] = new Field(-47, false, 0, 0, 0, "Newsletter", false);
         to_return[45] = new Field(-48, false, 0, 0, 0, "Sig On File", false);
         to_return[46] = new Field(-49, false, 0, 0, 0, "HIPAA Sig On File", false);
         to_return[47] = new Field(-50, false, 0, 0, 0, "Courtesy Disc", false);
         to_return[48] = new Field(-51, false, 0, 0, 0, "Apply Finance Charge", false);
         to_return[49] = new Field(-52, false, 0, 0, 0, "Patient Balance", false);
         to_return[50] = new Field(-53, false, 0, 0, 0, "Insurance Balance", false);
         to_return[51] = new Field(-54, false, 0, 0, 0, "Total Balance", false);
         to_return[52] = new Field(-55, false, 0, 0, 0, "Billing Name", false);
         to_return[53] = new Field(-56, false, 0, 0, 0, "Account ID", false);

         // Three 16-entry blocks at indexes 54, 70 and 86 with starting fids -57, -73 and -89, the
         // range that getPatientValue sends to getInsVal with slots 'a' to 'c'.
         for (int i = 0; i < 3; i++)
         {
            int ins_num = i + 1;
            // The last block ends at index 101 and fid -104, just before the guarantor entries.
            outputIns(to_return, 54 + (i * 16), -57 - (16 * i), ins_num);
         }

         // Guarantor and misc entries resume at index 102 with fid -105.
         to_return[102] = new Field(-105, false, 0, 0, 0, "GuarantorName", false);
         to_return[103] = new Field(-106, false, 0, 0, 0, "GuarantorAddress1", false);
         to_return[104] = new Field(-107, false, 0, 0, 0, "GuarantorAddress2", false);
         to_return[105] = new Field(-108, false, 0, 0, 0, "GuarantorCity", false);
         to_return[106] = new Field(-109, false, 0, 0, 0, "GuarantorState", false);
         to_return[107] = new Field(-110, false, 0, 0, 0, "GuarantorZip", false);
         to_return[108] = new Field(-111, false, 0, 0, 0, "GuarantorHomePH", false);
         to_return[109] = new Field(-112, false, 0, 0, 0, "GuarantorWorkPH", false);
         to_return[110] = new Field(-113, false, 0, 0, 0, "Patient Sex", false);
         to_return[111] = new Field(-114, false, 0, 0, 0, "Todays Date", false);
         to_return[112] = new Field(-115, false, 0, 0, 0, "Last Exam Date", false);
         to_return[113] = new Field(-172, false, 0, 0, 0, "Last Visit Date", false);

         to_return[114] = new Field(-116, false, 0, 0, 0, "First Last Suffix", false);

         // Names of insurances 4 to 6, read from the ins4 to ins6 arguments.
         to_return[115] = new Field(-165, false, 0, 0, 0, "Insurance 4", false);
         to_return[116] = new Field(-166, false, 0, 0, 0, "Insurance 5", false);
         to_return[117] = new Field(-167, false, 0, 0, 0, "Insurance 6", false);

         // Allergy and medication fields; the summary variants are -170 and -171.
         to_return[118] = new Field(-168, false, 0, 0, 0, "Allergies Full list", false);
         to_return[119] = new Field(-169, false, 0, 0, 0, "Medications Full list", false);
         to_return[120] = new Field(-170, false, 0, 0, 0, "Allergies Summary", false);
         to_return[121] = new Field(-171, false, 0, 0, 0, "Medications Summary", false);

         // Blocks for insurances 4 to 6 at indexes 122, 138 and 154 with fids -117, -133 and -149,
         // inside the second getInsVal range that maps to slots 'd' to 'f'.
         for (int i = 0; i < 3; i++)
         {
            int ins_num = i + 4;
            outputIns(to_return, 122 + (i * 16), -117 - (16 * i), ins_num);
         }

         // Entries continue at 170, right after the last insurance block ends at 169.
         to_return[170] = new Field(-173, false, 0, 0, 0, "Ins Notes", false);
         to_return[171] = new Field(-174, false, 0, 0, 0, "he or she", false);
         to_return[172] = new Field(-175, false, 0, 0, 0, "his or her", false);
         to_return[173] = new Field(-176, false, 0, 0, 0, "Primary Care Doctor", false);

         to_return[174] = new Field(-177, false, 0, 0, 0, "Prim Ref Address", false);
         to_return[175] = new Field(-178, false, 0, 0, 0, "Prim Ref Phone", false);
         to_return[176] = new Field(-179, false, 0, 0, 0, "Prim Ref Fax", false);
         to_return[177] = new Field(-180, false, 0, 0, 0, "Prim Ref Email", false);
         to_return[178] = new Field(-181, false, 0, 0, 0, "Prim Ref NPI", false);
         to_return[179] = new Field(-182, false, 0, 0, 0, "Prim Ref Notes", false);
         to_return[180] = new Field(-183, false, 0, 0, 0, "Portal Username", false);
         to_return[181] = new Field(-184, false, 0, 0, 0, "NA (old Portal Password)", false);
        to_return[182] = new Field(-185, false, 0, 0, 0, "He or She cap", false);
        to_return[183] = new Field(-186, false, 0, 0, 0, "His or Her cap", false);
        to_return[184] = new Field(-187, false, 0, 0, 0, "Last Appt Type", false);
        to_return[185] = new Field(-188, false, 0, 0, 0, "him or her", false);
        to_return[186] = new Field(-189, false, 0, 0, 0, "Him or Her cap", false);
        to_return[187] = new Field(-190, false, 0, 0, 0, "Pro Ref Name Printed", false);
        to_return[188] = new Field(-191, false, 0, 0, 0, "Pro Ref Name Printed 2", false);
        to_return[189] = new Field(-192, false, 0, 0, 0, "Pro Ref Category", false);
        to_return[190] = new Field(-193, false, 0, 0, 0, "Pro Ref Name Prefix", false);
        to_return[191] = new Field(-194, false, 0, 0, 0, "Pro Ref Name First", false);
        to_return[192] = new Field(-195, false, 0, 0, 0, "Pro Ref Name Middle", false);
        to_return[193] = new Field(-196, false, 0, 0, 0, "Pro Ref Name Last", false);
        to_return[194] = new Field(-197, false, 0, 0, 0, "Pro Ref Name Suffix", false);
        to_return[195] = new Field(-198, false, 0, 0, 0, "Prim Care Name Printed", false);
        to_return[196] = new Field(-199, false, 0, 0, 0, "Prim Care Name Printed 2", false);
        to_return[197] = new Field(-200, false, 0, 0, 0, "Prim Care Category", false);
        to_return[198] = new Field(-201, false, 0, 0, 0, "Prim Care Name Prefix", false);
        to_return[199] = new Field(-202, false, 0, 0, 0, "Prim Care Name First", false);
        to_return[200] = new Field(-203, false, 0, 0, 0, "Prim Care Name Middle", false);
        to_return[201] = new Field(-204, false, 0, 0, 0, "Prim Care Name Last", false);
        to_return[202] = new Field(-205, false, 0, 0, 0, "Prim Care Name Suffix", false);
        to_return[203] = new Field(-206, false, 0, 0, 0, "GuarantorSex", false);
        to_return[204] = new Field(-207, false, 0, 0, 0, "Last Provider", false);
        to_return[205] = new Field(-208, false, 0, 0, 0, "Todays Provider", false);
        to_return[206] = new Field(-209, false, 0, 0, 0, "GuarantorBirthday", false);
        to_return[207] = new Field(-210, false, 0, 0, 0, "GuarantorSSN", false);
        to_return[208] = new Field(-211, false, 0, 0, 0, "SSN Partially Masked", false);
        to_return[209] = new Field(-212, false, 0, 0, 0, "GuarantorSSN Partially Masked", false);
        to_return[210] = new Field(-213, false, 0, 0, 0, "Ins 1 Abbrev", false);
        to_return[211] = new Field(-214, false, 0, 0, 0, "Ins 2 Abbrev", false);
        to_return[212] = new Field(-215, false, 0, 0, 0, "Ins 3 Abbrev", false);
        to_return[213] = new Field(-216, false, 0, 0, 0, "Ins 4 Abbrev", false);
        to_return[214] = new Field(-217, false, 0, 0, 0, "Ins 5 Abbrev", false);
        to_return[215] = new Field(-218, false, 0, 0, 0, "Ins 6 Abbrev", false);
        to_return[216] = new Field(-219, false, 0, 0, 0, "DriverLisc", false);
        // The heading follows the same GUI version check as the -220 case, so heading and value
        // stay matched.
        if (CrystalGUI.currentVersion == CrystalGUI.Version.ix)
           to_return[217] = new Field(-220, false, 0, 0, 0, "Hours Remaining", false);
        else
           to_return[217] = new Field(-220, false, 0, 0, 0, "Allotment Ins 1", false);
        to_return[218] = new Field(-221, false, 0, 0, 0, "Alottment Ins 1 Eff", false);
        to_return[219] = new Field(-222, false, 0, 0, 0, "Alottment Ins 1 Exp", false);
        to_return[220] = new Field(-223, false, 0, 0, 0, "Diagnosis Codes", false);
        to_return[221] = new Field(-224, false, 0, 0, 0, "Company Name", false);
        to_return[222] = new Field(-225, false, 0, 0, 0, "Company Phone", false);
        to_return[223] = new Field(-226, false, 0, 0, 0, "Company Address", false);
        to_return[224] = new Field(-227, false, 0, 0, 0, "Company Logo only richtextbox", false);
        to_return[225] = new Field(-229, false, 0, 0, 0, "Age year month", false);
        to_return[226] = new Field(-230, false, 0, 0, 0, "Todays Provider custom String", false);
        to_return[227] = new Field(-231, false, 0, 0, 0, "Pronouns", false);
        to_return[228] = new Field(-232, false, 0, 0, 0, "NextApptType", false);
        to_return[229] = new Field(-233, false, 0, 0, 0, "NextApptDetails", false);
        to_return[230] = new Field(-234, false, 0, 0, 0, "NextApptGFEFee", false);
        to_return[231] = new Field(-235, false, 0, 0, 0, "NextApptGFEDesc", false);
        to_return[232] = new Field(-236, false, 0, 0, 0, "NextApptGFELocInfo", false);
        to_return[233] = new Field(-237, false, 0, 0, 0, "Pronunciation", false);

         // Each call builds a new array, so callers may modify it freely.
         return to_return;
      }

      /// <summary>
      /// outputs
      /// </summary>
      private static void outputIns(Field[] fs, int index, int fid, int ins_num)
      {
         // Writes 16 consecutive entries with fids from fid down to fid - 15. Entry k corresponds
         // to num = k + 1 in getInsVal, so the label order here must match the cases there.
         fs[index] = new Field(fid, false, 0, 0, 0, "Ins " + ins_num.ToString() + " ID", false);
         fs[index + 1] = new Field(fid - 1, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Policy Group", false);
         fs[index + 2] = new Field(fid - 2, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Co pay", false);
         fs[index + 3] = new Field(fid - 3, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Not Primary", false);
         fs[index + 4] = new Field(fid - 4, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Primary Name", false);
         fs[index + 5] = new Field(fid - 5, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Address", false);
         fs[index + 6] = new Field(fid - 6, false, 0, 0, 0, "Ins " + ins_num.ToString() + " City", false);
         fs[index + 7] = new Field(fid - 7, false, 0, 0, 0, "Ins " + ins_num.ToString() + " State", false);
         fs[index + 8] = new Field(fid - 8, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Zipcode", false);
         fs[index + 9] = new Field(fid - 9, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Phone", false);
         fs[index + 10] = new Field(fid - 10, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Birthday", false);
         fs[index + 11] = new Field(fid - 11, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Sex", false);
         fs[index + 12] = new Field(fid - 12, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Employer", false);
         fs[index + 13] = new Field(fid - 13, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Relationship", false);
         fs[index + 14] = new Field(fid - 14, false, 0, 0, 0, "Ins " + ins_num.ToString() + " Signature Date", false);
         fs[index + 15] = new Field(fid - 15, false, 0, 0, 0, "Ins " + ins_num.ToString() + " SSN", false);
      }

      /// <summary>
      /// Headings in catalog order, the same order as the values from getPatValues.
      /// </summary>
      public static string[] getPatCols()
      {
         Field[] fs = getPatientFields();
         string[] ss = new string[fs.Length];

         for (int i = 0; i < fs.Length; i++)
         {
            ss[i] = fs[i].text;
         }

         return ss;
      }

      /// <summary>
      /// gets header text for appt fields
      /// </summary>
      public static string[] getPatApptCols()
      {
         // Appointment headings come first, then every patient heading, matching the value layout
         // of getPatApptValues.
         List<string> values = new List<string>();
         foreach (string[] ss in schedCustomStringVals)
            values.Add(ss[0]);

         // Built fresh, so the appointment headings and patient headings stay in step with the
         // value arrays.
         Field[] pat_fs = getPatientFields();
         for (int i = 0; i < pat_fs.Length; i++)
         {
            values.Add(pat_fs[i].text);
         }

         return values.ToArray();
      }

      /// <summary>
      /// gets the values associated with the headings in this class
      /// </summary>
      public static string[] getPatApptValues(Patient p, Schedule s, ScheduleApptType[] stypes, Employee[] emps, MedComp[] mc, Insurance ins1, Insurance ins2, Insurance ins3, string[] pro_ref_data,
                                          NORMETOAdmin admin, string flag1, string flag2, Insurance ins4, Insurance ins5, Insurance ins6, string[] prim_ref_data, bool getPortal,
                                          CustomString_DataContainer dataCont,
                                          out AuditLog_RecordAction.AddWrapper alAddWrap, SchedMarketing[] sms)
      {
         // Passes null fields and a null export delegate, as the other convenience overloads do.
         return getPatApptValues(p, s, stypes, emps, mc, ins1, ins2, ins3, pro_ref_data, admin, flag1, flag2, ins4, ins5, ins6, prim_ref_data, null, null, getPortal, dataCont, out alAddWrap, sms);
      }

      public static string[] getPatApptValues(Patient p, Schedule s, ScheduleApptType[] stypes, Employee[] emps, MedComp[] mc, Insurance ins1, Insurance ins2, Insurance ins3, string[] pro_ref_data,
                                          NORMETOAdmin admin, string flag1, string flag2, Insurance ins4, Insurance ins5, Insurance ins6, string[] prim_ref_data, Field[] fields, Field.gridExportTextDelegate exportData,
                                          bool getPortal, CustomString_DataContainer dataCont,
                                          out AuditLog_RecordAction.AddWrapper alAddWrap, SchedMarketing[] sms)
      {
         // Reset first, then built up by merging every field's wrapper through
         // addDataTypesFromOther.
         alAddWrap = null;
         Field[] pat_fs = getPatientFields();
         // Appointment values fill the first schedCustomStringVals.Length slots, and patient
         // values follow at the same offset as in getPatApptCols.
         string[] ss = new string[pat_fs.Length + schedCustomStringVals.Length];

         // Each appointment token is resolved by position in schedCustomStringVals.
         for (int i = 0; i < schedCustomStringVals.Length; i++)
            ss[i] = getPatApptValue(schedCustomStringVals[i][1], s, stypes, emps, flag1, flag2, sms);

         // The employee handed to every patient field is the one whose empid is in the raw patient
         // key "u". If emps does not contain it, null is passed and fields such as -27 fall back
         // to the primary doctor lookup.
         Employee deHyginst = getEmployee(emps, p.getIntValue("u"));

         for (int i = 0; i < pat_fs.Length; i++)
         {
            AuditLog_RecordAction.AddWrapper alAddWrapForCurItem = null;
            // Every field shares dataCont, so database reads repeat at most once per account
            // within the batch.
            ss[i + schedCustomStringVals.Length] = getPatientValue(pat_fs[i].fid, p, deHyginst, mc, ins1, ins2, ins3, pro_ref_data, admin, ins4, ins5, ins6, prim_ref_data, fields, exportData, getPortal, dataCont, out alAddWrapForCurItem);
            // Merges this field's data types into the combined wrapper passed to the caller.
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapForCurItem);
         }

         return ss;
      }


      public static string[] getPatApptRecValues(Patient p, Schedule s, ScheduleApptType[] stypes, Employee[] emps, MedComp[] mc, Insurance ins1, Insurance ins2, Insurance ins3, string[] pro_ref_data,
                                          NORMETOAdmin admin, string flag1, string flag2, Insurance ins4, Insurance ins5, Insurance ins6, string[] prim_ref_data, Field[] fields, Field.gridExportTextDelegate exportData,
                                          bool getPortal, CustomString_DataContainer dataCont,
                                          out AuditLog_RecordAction.AddWrapper alAddWrap, SchedMarketing[] sms)
      {
         // Appointment and patient values, followed by the MedComp date, doctor name and one value
         // per medical-record field.
         string[] temp1 = getPatApptValues(p, s, stypes, emps, mc, ins1, ins2, ins3,
                                          pro_ref_data, admin, flag1, flag2, ins4, ins5, ins6, prim_ref_data, fields, exportData, getPortal, dataCont, out alAddWrap, sms);
         // The doctor name column is passed as ""; fields must not be null, because getRecFields
         // reads fs.Length.
         string[] temp2 = getRecFields(fields, "", mc, exportData);

         // stringArrayCombiner returns null if either part is null.
         return stringArrayCombiner(temp1, temp2);

      }
      /// <summary>
      /// gets the fields of the passed in medrecfields
      /// </summary>
      private static string[] getRecFields(Field[] fs, string docname, MedComp[] mc, Field.gridExportTextDelegate exportData)
      {
         // Builds a row matching the "MC Date", "MC Doc" and field headings of getPatApptRecCols.
         // The date is taken from mc[0] in MM/dd/yyyy format.
         List<string> vals = new List<string>();
         if (mc != null && mc.Length > 0)
            vals.Add(NORMETOAdmin.displayDate(mc[0].startDateTime, "MM/dd/yyyy"));
         else
            vals.Add("");
         // The doctor name column holds whatever docname the caller gives.
         vals.Add(docname);
         for (int j = 0; j < fs.Length; j++)
         {
            // With no MedComps, each field still gets an empty slot so the row keeps its width.
            if (mc == null)
            {
               vals.Add("");
               continue;
            }
            bool blankVal = true;
            bool isCheckBox = false;
            // Checkbox fields are flagged once per field before the MedComp loop.
            if (fs[j].type == Field.FieldType.checkbox)
               isCheckBox = true;
            for (int i = 0; i < mc.Length; i++)
            {
               string temp = mc[i].getValue(fs[j].fid);

               // A checkbox shows "YES" only for the stored value "1"; null or any other value
               // shows "NO".
               if (isCheckBox)
               {
                  blankVal = false;
                  if (string.Equals("1", temp))
                     vals.Add("YES");
                  else
                     vals.Add("NO");
               }
               else if (temp != null)
               {
                  blankVal = false;
                  // Table values go through the export delegate; without one the raw "<TBL>" text
                  // is added.
                  if (temp.StartsWith("<TBL>") && exportData != null)
                     vals.Add(exportData(fs[j].data, temp));
                  else
                     vals.Add(temp);
                  // The first MedComp with a non-null value supplies the value, and later ones are
                  // skipped.
                  break;
               }
            }
            // No MedComp had a value for this field, so an empty slot keeps the columns aligned.
            if (blankVal)
               vals.Add("");
         }

         return vals.ToArray();
      }
      /// <summary>
      /// combines string arrays together
      /// </summary>
      public static string[] stringArrayCombiner(string[] s1, string[] s2)
      {
         // A null input gives null rather than a partial array.
         if (s1 == null || s2 == null)
            return null;
         string[] ret = new String[s1.Length + s2.Length];
         for (int i = 0; i < s1.Length; i++)
            ret[i] = s1[i];
         for (int i = 0; i < s2.Length; i++)
            ret[i + s1.Length] = s2[i];
         return ret;
      }

      /// <summary>
      /// Linear search by empid; a null array or no match gives null.
      /// </summary>
      public static Employee getEmployee(Employee[] emps, int empid)
      {
         if (emps == null)
            return null;
         for (int i = 0; i < emps.Length; i++)
            if (emps[i].empid == empid)
               return emps[i];
         return null;
      }

      /// <summary>
      /// gets the appt values based on the schedule and headings
      /// </summary>
      public static string getPatApptValue(string val, Schedule s, ScheduleApptType[] stypes, Employee[] emps, string flagText1, string flagText2, SchedMarketing[] sms)
      {
         // Maps an appointment token such as "<ti>" to its value. The token is compared with each
         // entry of schedCustomStringVals, so position k picks the k-th branch. An unknown token,
         // a null schedule or any exception gives "".
         if (val == null)
            return "";
         try
         {
            if (s == null)
               return "";
            // Billing codes and descriptions are built from the schedule itself.
            if (val.Equals(schedCustomStringVals[0][1]))
               return Schedule.getBillingCodesStr(s);
            if (val.Equals(schedCustomStringVals[1][1]))
               return Schedule.getBillingDescStr(s);
            if (val.Equals(schedCustomStringVals[2][1]))
               return Schedule.getSchedType(stypes, s.Typec);
            if (val.Equals(schedCustomStringVals[3][1]))
               return s.getSignedInTime();
            if (val.Equals(schedCustomStringVals[4][1]))
               return s.getSignedOutTime();
            // A total time of 0 shows as "" rather than "0".
            if (val.Equals(schedCustomStringVals[5][1]))
            {
               if (s.signedoutMin == 0)
                  return "";
               return s.signedoutMin.ToString();
            }
            if (val.Equals(schedCustomStringVals[6][1]))
               return s.getSchedStatusStr();
            if (val.Equals(schedCustomStringVals[7][1]))
               return s.getFlagStr(flagText1, flagText2);
            if (val.Equals(schedCustomStringVals[8][1]))
            {
               if (s.notes == null)
                  return "";
               return s.notes;
            }
            if (val.Equals(schedCustomStringVals[9][1]))
            {
               if (s.alerts == null)
                  return "";
               return s.alerts;
            }
            // The appointment doctor is found in emps by the schedule's empid; no match gives "".
            if (val.Equals(schedCustomStringVals[10][1]))
            {
               Employee st = getEmployee(emps, s.empid);
               if (st == null)
                  return "";

               return st.ToString();
            }
            // Time and date use the shared display helpers.
            if (val.Equals(schedCustomStringVals[11][1]))
               return NORMETOAdmin.displayTime(s.time);
            if (val.Equals(schedCustomStringVals[12][1]))
               return NORMETOAdmin.displayDate(s.date);
            if (val.Equals(schedCustomStringVals[13][1]))
               return Schedule.getSchedTypeGFEFee(stypes, s.Typec);
            if (val.Equals(schedCustomStringVals[14][1]))
               return Schedule.getSchedTypeGFEDesc(stypes, s.Typec);
            if (val.Equals(schedCustomStringVals[15][1]))
               return Schedule.getSchedMarketing(sms, s);

         }
         catch (Exception)
         {
            //return blank if there is a problem
         }
         return "";
      }

      /// <summary>
      /// gets the professional referral info
      /// </summary>
      public static string[] getProRefInfo(int acctid, string referal, string[][] data, bool trueForReferal, out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // Looks up referral details from the patient defaults. data[6] holds professional
         // referrals and data[18] primary care entries; a match compares the referral name with
         // each entry's non-printing name. A null or empty name, or no match, gives 14 empty
         // strings.
         alAddWrap = null;
         if (referal != null && !(referal.Equals("")))
         {
            if (trueForReferal)
            {
               // data must be non-null with these rows whenever a referral name is given.
               for (int i = 0; i < data[6].Length; i++)
               {
                  if (referal.Equals(getProRefNonPrintName(data[6][i])))
                     return getProRefVals(acctid, data[6][i], out alAddWrap);
               }
            }
            else
            {
               // Primary care entries use the same XML form and the same 14-value layout.
               for (int i = 0; i < data[18].Length; i++)
               {
                  if (referal.Equals(getProRefNonPrintName(data[18][i])))
                     return getProRefVals(acctid, data[18][i], out alAddWrap);
               }
            }
         }
         // Same length as getProRefVals output, so fixed indexes such as [6] stay valid.
         return new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
      }

      /// <summary>
      /// gets the appt custom string
      /// </summary>
      public static string getCustomString(string customString, Schedule s, ScheduleApptType[] stypes, Patient p, NORMETOAdmin c, Employee[] emps, string flag1, string flag2,
                                          bool getPortalInfo, LinkedFields.CustomString_DataContainer dataCont,
                                          out List<AuditLog_RecordAction.AddWrapper> alAddWrapList, SchedMarketing[] sms)
      {
         // A null template becomes "", so the replacement passes below can run.
         if (customString == null)
            customString = "";
         // Appointment tokens are replaced first, so any "<number>" text that appears in
         // appointment notes or alerts is then expanded by the patient pass.
         customString = getCustomApptString(s, customString, stypes, emps, flag1, flag2, sms);
         // alAddWrapList carries the patient wrappers; the appointment pass produces none.
         customString = getCustomPatString(p, customString, c, getPortalInfo, dataCont, out alAddWrapList);
         return customString;
      }

      /// <summary>
      /// gets the patient custom string
      /// </summary>
      public static string getCustomPatString(Patient patient, string customString, NORMETOAdmin admin, bool getPortalInfo, CustomString_DataContainer dataCont,
                                              out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
      {
         // Replaces patient tokens in the template. Insurance tokens come first, then the referral
         // and primary care data are loaded if needed, and finally every "<number>" token is
         // expanded through getPatientValue. Searches run on the original text and replacements go
         // into preserveCopy, so inserted values are not scanned again.
         alAddWrapList = null;

         AuditLog_RecordAction.AddWrapper alAddWrap = null;
         // When logging is enabled, the list starts with a demographics query record; per-token
         // wrappers are appended later.
         if (AuditLog_Status.auditLogIsEnabled())
         {
            AuditLog_RecordAction arw = new AuditLog_RecordAction(patient.acctid, null, false, null, null, AuditLog.tablenames.patients,
                                          0, null, NORMETOAdmin.DataType.Patient,
                                          NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query);
            arw.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
            alAddWrap = new AuditLog_RecordAction.AddWrapper(arw);

            normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, alAddWrap);
         }

         if (customString == null)
            customString = "";

         // The copy receives every replacement, while customString stays unchanged for searching.
         string preserveCopy = customString;
         try
         {
            // Position of the first '<', which starts the token scan further down.
            Int32 lastfound_firstindex = customString.IndexOf('<');
            // Twelve tokens: the first six give the full name of insurances 1 to 6, and the last
            // six the abbreviation of the same slots. The slot is i % 6, so "<-214>" at i = 7
            // gives slot 1, insurance 2.
            string[][] patient_parse_ins = new string[][] { new string[]{"-29","a"},new string[]{"-30","b"},
                                               new string[]{"-31","c"},new string[]{"-165","d"},
                                               new string[]{"-166","e"},new string[]{"-167","f"},
                                               new string[]{"-213","a"},new string[]{"-214","b"},
                                               new string[]{"-215","c"},new string[]{"-216","d"},
                                               new string[]{"-217","e"},new string[]{"-218","f"} };

            // These tokens are replaced before the general scan; that scan later finds them in
            // customString again, but the replaced text is gone from preserveCopy by then.
            for (int i = 0; i < patient_parse_ins.Length; i++)
            {
               if (customString.IndexOf("<" + patient_parse_ins[i][0] + ">") != -1)
               {
                  // Insurance id stored in the patient's i % 6 slot, looked up in the cache before
                  // the database.
                  int insid = patient.getInsuranceNameWithPlan(i % 6);
                  bool hasRetrieved = false;
                  Insurance ins = null;
                  if (dataCont != null)
                  {
                     // A cached "not found" insid leaves ins null, and the token is replaced by
                     // "".
                     hasRetrieved = ValneVo.SearchList_GetFirstMatching(insid, dataCont.insIdList_ignore_sorted, NORMETOInt.CompareNormal(), -1) != -1;
                     if (!hasRetrieved)
                     {
                        Insurance tempIns = new Insurance();
                        tempIns.insid = insid;
                        ins = ValneVo.SearchList_GetFirstMatching(tempIns, dataCont.insList_idSorted, Insurance.CompareId());
                     }
                  }
                  if (ins == null && !hasRetrieved)
                  {
                     // The database is read only on a cache miss, and the result is cached whether
                     // or not it was found.
                     ins = admin.getInsurance(insid);
                     if (dataCont != null)
                     {
                        if (ins != null)
                           ValneVo.InsertIntoSortedList(ref dataCont.insList_idSorted, ins, Insurance.CompareId());
                        else
                           ValneVo.InsertIntoSortedList(ref dataCont.insIdList_ignore_sorted, insid, NORMETOInt.CompareNormal(), -1);
                     }
                  }
                  // Replaces every occurrence. i / 6 == 0 picks the full name; otherwise the
                  // abbreviation is used, or the full name when the abbreviation is empty.
                  if (ins != null)
                     preserveCopy = preserveCopy.Replace("<" + patient_parse_ins[i][0] + ">", (i / 6 == 0) ? ins.ToString() : (string.IsNullOrEmpty(ins.Abbreviation) ? ins.ToString() : ins.Abbreviation));
                  else
                     preserveCopy = preserveCopy.Replace("<" + patient_parse_ins[i][0] + ">", "");
               }
            }

            // Stay null unless a referral or primary care token is present; field ids for them
            // then throw inside getPatientValue and the catch below ends the method.
            string[] pro_ref_data = null;
            string[][] data = null;
            // Any one of these tokens triggers a single load of the referral data; break stops
            // after the first match.
            int[] fids = new int[] { -28, -35, -36, -37, -38, -39, -40,
                                   -190, -191, -192, -193,
                                   -194, -195, -196, -197};
            for (int i = 0; i < fids.Length; i++)
            {
               if (customString.IndexOf("<" + fids[i] + ">") != -1)
               {
                  if (dataCont != null)
                  {
                     // The patient defaults are read once per container, shared with the primary
                     // care loop below.
                     if (!dataCont.hasRetrieved_patientDefaults)
                     {
                        data = admin.readPatientDefaults();
                        dataCont.patientDefaults = data;
                        dataCont.hasRetrieved_patientDefaults = true;
                     }
                     else
                        data = dataCont.patientDefaults;
                  }
                  else if (data == null)
                     data = admin.readPatientDefaults();
                  // Uses the patient's referral name and the professional referral row of the
                  // defaults.
                  pro_ref_data = getProRefInfo(patient.acctid, patient.getReferral(), data, true, out alAddWrap);
                  break;
               }
            }

            // The primary care data loads the same way, matched against the patient's
            // primaryCareDoc value.
            string[] prim_ref_data = null;
            int[] prim_fids = new int[] { -176, -177, -178, -179, -180, -181, -182,
                                   -198, -199, -200, -201,
                                   -202, -203, -204, -205};
            for (int i = 0; i < prim_fids.Length; i++)
            {
               if (customString.Contains("<" + prim_fids[i].ToString() + ">"))
               {
                  if (dataCont != null)
                  {
                     if (!dataCont.hasRetrieved_patientDefaults)
                     {
                        data = admin.readPatientDefaults();
                        dataCont.patientDefaults = data;
                        dataCont.hasRetrieved_patientDefaults = true;
                     }
                     else
                        data = dataCont.patientDefaults;
                  }
                  else if (data == null)
                     data = admin.readPatientDefaults();
                  // Reuses data from the referral loop when no container is given and it was
                  // already read.
                  prim_ref_data = getProRefInfo(patient.acctid, patient.getValue(Patient.pfields.primaryCareDoc), data, false, out alAddWrap);
                  break;
               }
            }

            // Walks every '<'. If the next '>' comes before the next '<', or there is no later
            // '<', the text between them is a candidate token. Otherwise the scan moves to the
            // nearer '<'. In "a<b<-10>", the first '<' is skipped and "-10" is read from the
            // second.
            while (lastfound_firstindex != -1)
            {
               // Both searches start just past the current '<'.
               int nextFirstIndex = customString.IndexOf('<', lastfound_firstindex + 1);
               int nextSecondIndex = customString.IndexOf('>', lastfound_firstindex + 1);
               //check to see if the '>' is closer than a possible '<'
               //if it is the '>' could not be matched to the '<'
               if (nextFirstIndex >= nextSecondIndex || nextFirstIndex == -1)
               {
                  // A trailing '<' with no '>' after it makes the length negative. Substring then
                  // throws, and the outer catch returns the text replaced so far.
                  string intValue = customString.Substring(lastfound_firstindex + 1, nextSecondIndex - lastfound_firstindex - 1);
                  // Non-numeric tokens such as "<bc>" are left in place.
                  if (Utilities.isInt(intValue))
                  {
                     Int32 newInt = Int32.Parse(intValue);
                     // Passes null for the employee, MedComps and insurances, so MedComp-only ids
                     // give "". Replace covers every occurrence, and a token repeated later is
                     // resolved again.
                     preserveCopy = preserveCopy.Replace("<" + newInt.ToString() + ">", getPatientValue(newInt, patient, null, null, null, null, null, pro_ref_data, admin, null, null, null, prim_ref_data, getPortalInfo, dataCont, out alAddWrap));
                     normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, alAddWrap);
                  }
                  // After a candidate, the scan moves to the next '<' after the current one.
                  lastfound_firstindex = customString.IndexOf('<', lastfound_firstindex + 1);
               }
               else
               {
                  // A closer '<' means the current one has no '>' of its own, so the scan restarts
                  // there.
                  lastfound_firstindex = nextFirstIndex;
               }
            }
         }
         catch (Exception) { }

         // On an exception the replacements made so far are still returned.
         return preserveCopy;
      }

      /// <summary>
      /// gets the appt custom string
      /// </summary>
      public static string getCustomApptString(Schedule s, string customString, ScheduleApptType[] stypes, Employee[] emps, string flag1, string flag2, SchedMarketing[] sms)
      {
         // Replaces every appointment token found. customString must not be null, since IndexOf is
         // called on it; getCustomString ensures that.
         for (int i = 0; i < schedCustomStringVals.Length; i++)
            if (customString.IndexOf(schedCustomStringVals[i][1]) != -1)
               customString = customString.Replace(schedCustomStringVals[i][1], getPatApptValue(schedCustomStringVals[i][1], s, stypes, emps, flag1, flag2, sms));
         return customString;
      }


      /// <summary>
      /// gets the professional referral info
      /// </summary>
      public static string[] getProRefVals(int acctid, string xml, out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // Builds the 14-value referral layout used by the referral and primary care field ids: 0
         // address, 1 phone, 2 fax, 3 email, 4 NPI, 5 notes, 6 printed name, 7 second printed
         // name, 8 category, 9 to 13 name parts.
         string[] to_return = new string[14];
         // The printed name is the "p" element, or the "a" element when "p" is empty.
         string aid = getProRefPrintName(xml);
         // The address is composed by Patient.getInfo from the XML address parts, and its audit
         // wrapper becomes the base of alAddWrap.
         string addr = Patient.getInfo(acctid, aid, ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Address1, xml), ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Address2, xml),
                          ProfessionalReferral.getField(ProfessionalReferral.proRefFields.City, xml), ProfessionalReferral.getField(ProfessionalReferral.proRefFields.State, xml), ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Zip, xml),
                          out alAddWrap);

         // A referral-sub-type record is merged into the wrapper from getInfo.
         AuditLog_RecordAction arw = new AuditLog_RecordAction(acctid, null, false, null, null, AuditLog.tablenames.patients, 0, NORMETOAdmin.DataType.Patient);
         arw.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Referral });
         AuditLog_RecordAction.AddWrapper alAddWrapTmp = new AuditLog_RecordAction.AddWrapper(arw);

         // Merges only data types, into the wrapper passed by ref.
         AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTmp);

         to_return[0] = addr;
         to_return[1] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Phone, xml);
         to_return[2] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Fax, xml);
         to_return[3] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Email, xml);
         to_return[4] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.NPI, xml);
         to_return[5] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Notes, xml);

         // PrintedName1 wins when set; otherwise the printed name from above is used.
         string name1 = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.PrintedName1, xml);
         if (string.IsNullOrEmpty(name1))
            to_return[6] = aid;
         else
            to_return[6] = name1;
         to_return[7] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.PrintedName2, xml);
         to_return[8] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Category, xml);
         to_return[9] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Prefix, xml);
         to_return[10] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.First, xml);
         to_return[11] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Middle, xml);
         to_return[12] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Last, xml);
         to_return[13] = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Suffix, xml);
         return to_return;
      }

      /// <summary>
      /// gets the appt, pat, and medcomp, df of the passed in medcomp df fields
      /// </summary>
      public static string[] getPatApptRecCols(ref Field[] medfields, NORMETOAdmin admin)
      {
         // Headings in the same order as getPatApptRecValues: appointment, patient, "MC Date", "MC
         // Doc", then one per medical-record field.
         List<string> headers = new List<string>();
         headers.AddRange(getPatApptCols());
         headers.Add("MC Date");
         headers.Add("MC Doc");
         // medfields is filled when null, so the caller can pass the same fields when building the
         // value rows.
         string[][] headersNdataENtryType = getMedRecFields(admin, ref medfields);
         for (int i = 0; i < headersNdataENtryType.Length; i++)
            headers.Add(headersNdataENtryType[i][0]);
         return headers.ToArray();
      }

      /// <summary>
      /// gets non printable name
      /// </summary>
      public static string getProRefNonPrintName(string xml)
      {
         // The non-printing name is the "a" element of the referral XML, used for matching in
         // getProRefInfo.
         return getValue(xml, "a");
      }

      public static string getProRefPrintName(string xml)
      {
         // A missing or empty "p" element falls back to "a", so the result is "" only if both are
         // empty.
         string tmp = getValue(xml, "a");
         string tmp2 = getValue(xml, "p");
         if (tmp2 == null || tmp2.Equals(""))
            tmp2 = tmp;
         return tmp2;
      }

      /// <summary>
      /// helper for getting text from xml string
      /// </summary>
      private static string getValue(string xml, string pattern)
      {
         // A null result from the XML helper becomes "", so callers can call Equals without a null
         // check.
         string to_return = CNIcomponent.getStrFromXML(xml, pattern);
         if (to_return == null)
            return "";
         return to_return;
      }

      /// <summary>
      /// gets the medcomp field headings
      /// </summary>
      public static string[][] getMedRecFields(NORMETOAdmin admin, ref Field[] fields)
      {
         // Heading pairs {name, text}. With a null fields argument the current template's fields
         // are read and handed back through the ref parameter.
         List<string[]> returnStringArray = new List<string[]>();

         // Callers that pass a filled array skip this template read.
         if (fields == null)
            fields = admin.readFieldsFile(NORMETOAdmin.MedRecDataType.All, admin.getCurrentTemplateID());

         for (int i = 0; i < fields.Length; i++)
         {
            // Names are "MC_" plus the fid for non-negative ids, and "MC_" plus the absolute value
            // and "a" for negative ones: 12 gives "MC_12" and -5 gives "MC_5a".
            string fieldname = "MC_" + fields[i].fid.ToString();
            if (fields[i].fid < 0)
               fieldname = "MC_" + (-fields[i].fid).ToString() + "a";

            returnStringArray.Add(new string[] { fieldname, fields[i].text });
         }
         return returnStringArray.ToArray();
      }


      /// <summary>
      /// Fills the shared billing value table for this patient, its insurances and the company,
      /// then replaces every token found in the template with its value. The table is written in
      /// place on each call.
      /// </summary>
      public static string getCustomPatStringBilling(string customString, Patient pat, string emp_initials, Insurance[] ins, Company c, Invoice_View iv,
                                                      out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // An empty or null template returns "" before any value is computed or audit wrapper
         // built.
         alAddWrap = null;
         if (String.IsNullOrEmpty(customString))
            return string.Empty;

         // Three sections: 0 patient, 1 insurance, 2 company. Each entry is {?, token, value}, and
         // only entries with at least three elements are used.
         string[][][] vals = printStatic.vals;


         // Only the patient section produces an audit wrapper.
         setPatientVals(vals[0], pat, emp_initials, out alAddWrap);
         setPatientInsVals(vals[1], pat, ins);
         // iv must not be null, since its footer is read here and its other parts inside
         // setCompanyVals.
         setCompanyVals(vals[2], iv, c, iv.footer);

         // Sections are replaced in order 0, 1, 2, so a value from an earlier section containing a
         // later token is expanded again.
         for (int j = 0; j < 3; j++)
         {
            for (int i = 0; i < vals[j].Length; i++)
            {
               try
               {
                  // An entry that throws, for example an empty token, is skipped and the rest
                  // still run.
                  if (vals[j][i].Length > 2 && customString.IndexOf(vals[j][i][1]) != -1)
                     customString = customString.Replace(vals[j][i][1], vals[j][i][2]);
               }
               catch (Exception)
               {
                  //if we cant do the replace, just do not replace anything
               }
            }
         }
         return customString;
      }

      /// <summary>
      /// Writes 17 entries per insurance for slots 'a' to 'c': entry 0 is the insurance name from
      /// key "xa", and entries 1 to 16 are raw keys "xb" to "xq". Slot 1 fills entries 17 to 33
      /// from keys "ba" to "bq".
      /// </summary>
      public static void setPatientInsVals(string[][] vals, Patient patient, Insurance[] ins)
      {
         // Only the first three insurance slots are written.
         for (int i = 0; i < 3; i++)
         {
            char x = (char)('a' + i);
            // The id stored under "xa" is turned into a name, looked up first in the passed array
            // and then in the database.
            vals[(17) * i + 0][2] = getInsNamefromID(patient.getIntValue(x + "a"), ins);
            vals[(17) * i + 1][2] = patient.getValue(x + "b");
            vals[(17) * i + 2][2] = patient.getValue(x + "c");
            vals[(17) * i + 3][2] = patient.getValue(x + "d");
            vals[(17) * i + 4][2] = patient.getValue(x + "e");
            vals[(17) * i + 5][2] = patient.getValue(x + "f");
            vals[(17) * i + 6][2] = patient.getValue(x + "g");
            vals[(17) * i + 7][2] = patient.getValue(x + "h");
            vals[(17) * i + 8][2] = patient.getValue(x + "i");
            vals[(17) * i + 9][2] = patient.getValue(x + "j");
            vals[(17) * i + 10][2] = patient.getValue(x + "k");
            vals[(17) * i + 11][2] = patient.getValue(x + "l");
            vals[(17) * i + 12][2] = patient.getValue(x + "m");
            vals[(17) * i + 13][2] = patient.getValue(x + "n");
            vals[(17) * i + 14][2] = patient.getValue(x + "o");
            vals[(17) * i + 15][2] = patient.getValue(x + "p");
            vals[(17) * i + 16][2] = patient.getValue(x + "q");
         }
         return;
      }

      /// <summary>
      /// An id of 0 gives "", and an id that cannot be resolved shows as its digits, e.g. "57".
      /// </summary>
      public static string getInsNamefromID(Int32 insid, Insurance[] ins)
      {
         if (insid == 0)
            return "";

         // ins must be non-null here, because getInsurance reads its Length.
         Insurance theIns = getInsurance(insid, ins);
         if (theIns == null)
         {
            return insid.ToString();
         }
         return theIns.ToString();
      }
      /// <summary>
      /// Searches the passed array first, then asks the database for ids it does not contain.
      /// </summary>
      public static Insurance getInsurance(Int32 insid, Insurance[] ins)
      {
         // The first entry with a matching insid wins.
         for (int i = 0; i < ins.Length; i++)
            if (insid == ins[i].insid)
               return ins[i];
         // The database result may be null, which getInsNamefromID shows as the id.
         return NORMETOAdmin.Admin.getInsurance(insid);
      }


      /// <summary>
      /// Entries 0 to 7: invoice view boxes, footer and header, then company name, tax id for the
      /// invoice's location, phone and address.
      /// </summary>
      public static void setCompanyVals(string[][] vals, Invoice_View iv, Company c, string footer)
      {
         vals[0][2] = iv.left_box;
         vals[1][2] = iv.right_box;
         vals[2][2] = footer;
         vals[3][2] = iv.header;
         vals[4][2] = c.name;
         // The tax id depends on the invoice view's location id.
         vals[5][2] = c.getTaxID(iv.locid);
         vals[6][2] = c.phone;
         vals[7][2] = c.address;
      }


      /// <summary>
      /// Fills entries 0 to 62 of the patient section. Entries 42 to 53 and 60 to 62 come from the
      /// billing fields when addressSame is "1", and from the patient's own fields otherwise. Only
      /// the demographics wrapper built here is returned.
      /// </summary>
      public static void setPatientVals(string[][] vals, Patient patient, string emp_initials, out AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         // The returned wrapper covers only this fixed description; the getters' own wrappers are
         // discarded.
         if (AuditLog_Status.auditLogIsEnabled())
         {
            AuditLog_RecordAction arw = new AuditLog_RecordAction(patient.acctid, null, false, null, null, AuditLog.tablenames.patients,
                                          0, null, NORMETOAdmin.DataType.Patient,
                                          NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query);
            arw.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
            arw.description = "Patient Demographics and balances";

            alAddWrap = new AuditLog_RecordAction.AddWrapper(arw);
         }
         else
            alAddWrap = null;

         // Receives the wrappers from the getters below, each overwriting the last, and is never
         // returned.
         AuditLog_RecordAction.AddWrapper alAddWrapTmp = null;

         // Entries 0 and 1 are the full address and full name, the same getters as fields -21 and
         // -15.
         vals[0][2] = patient.getPatientInfo(out alAddWrapTmp);
         vals[1][2] = patient.getName(out alAddWrapTmp);
         vals[2][2] = patient.patient_last_name;
         vals[3][2] = patient.patient_first_name;
         vals[4][2] = patient.patient_middle_name;
         vals[5][2] = patient.patient_address1;
         vals[6][2] = patient.patient_address2;
         vals[7][2] = patient.patient_city;
         vals[8][2] = patient.patient_state;
         vals[9][2] = patient.patient_zip;
         vals[10][2] = patient.patient_sex.ToString();
         vals[11][2] = patient.patient_suffix;
         vals[12][2] = patient.patient_title;
         vals[13][2] = patient.patient_home_phone;
         vals[14][2] = patient.patient_work_phone;
         vals[15][2] = patient.getValue("J");
         vals[16][2] = patient.patient_nickname;
         vals[17][2] = patient.ssn;
         vals[18][2] = NORMETOAdmin.displayDate(patient.birthday);
         vals[19][2] = patient.getValue("p");
         vals[20][2] = patient.getValue("q");
         vals[21][2] = patient.getValue("r");
         vals[22][2] = patient.getValue("AA");
         vals[23][2] = patient.getValue("s");
         vals[24][2] = patient.getValue("d");
         vals[25][2] = patient.getValue("I");
         vals[26][2] = emp_initials;
         vals[27][2] = patient.getValue("A");
         vals[28][2] = patient.getValue("BB");
         vals[29][2] = patient.getValue("C");
         vals[30][2] = patient.getValue("N");
         vals[31][2] = patient.getValue("W");
         vals[32][2] = patient.getValue("CC");
         vals[33][2] = patient.getValue("DD");
         vals[34][2] = patient.getValue("EE");
         vals[35][2] = patient.getValue("FF");
         vals[36][2] = patient.getValue("GG");
         vals[37][2] = patient.getValue("JJ");
         vals[38][2] = NORMETOAdmin.displayDate(patient.getDateValue("HH"));
         vals[39][2] = CNIcomponent.getBoolFromXML(patient.xml, "K").ToString();
         vals[40][2] = patient.getBillingInfo(out alAddWrapTmp);
         vals[41][2] = patient.getBillName(out alAddWrapTmp);

         // The comparison is on the exact string "1"; any other stored value uses the patient's
         // own fields.
         if (patient.getValue(Patient.pfields.addressSame) == "1")
         {
            vals[42][2] = patient.getValue(Patient.pfields.billing_title);
            vals[43][2] = patient.getValue(Patient.pfields.billing_last_name);
            vals[44][2] = patient.getValue(Patient.pfields.billing_first_name);
            vals[45][2] = patient.getValue(Patient.pfields.billing_middle_initial);
            vals[46][2] = patient.getValue(Patient.pfields.billing_suffix);
            vals[47][2] = patient.getValue(Patient.pfields.billing_address1);
            vals[48][2] = patient.getValue(Patient.pfields.billing_address2);
            vals[49][2] = patient.getValue(Patient.pfields.billing_city);
            vals[50][2] = patient.getValue(Patient.pfields.billing_state);
            vals[51][2] = patient.getValue(Patient.pfields.billing_zipcode);
            vals[52][2] = patient.getValue(Patient.pfields.billing_homeph);
            vals[53][2] = patient.getValue(Patient.pfields.billing_workph);
            vals[60][2] = patient.getValue(Patient.pfields.billing_sex);
            vals[61][2] = patient.getValue(Patient.pfields.billing_birthday);
            vals[62][2] = patient.getValue(Patient.pfields.billing_ssn);
         }
         else
         {
            vals[42][2] = patient.patient_title;
            vals[43][2] = patient.patient_last_name;
            vals[44][2] = patient.patient_first_name;
            vals[45][2] = patient.patient_middle_name;
            vals[46][2] = patient.patient_suffix;
            vals[47][2] = patient.patient_address1;
            vals[48][2] = patient.patient_address2;
            vals[49][2] = patient.patient_city;
            vals[50][2] = patient.patient_state;
            vals[51][2] = patient.patient_zip;
            vals[52][2] = patient.getPrefInfo(false, true);
            vals[53][2] = patient.patient_work_phone;
            vals[60][2] = patient.patient_sex.ToString();
            vals[61][2] = NORMETOAdmin.displayDate(patient.birthday);
            vals[62][2] = patient.ssn;
         }
         // Account id, balances and the portal user name are filled whichever branch ran above.
         vals[54][2] = patient.acctid.ToString();
         vals[55][2] = NORMETOAdmin.displayMoney(patient.balance, false);
         vals[56][2] = NORMETOAdmin.displayMoney(patient.ins_balance, false);
         vals[57][2] = patient.getValue(Patient.pfields.onlineUserName);
         // Entry 58 is filled with an empty string.
         vals[58][2] = "";
         // Entry 59 holds the stored cell phone value without phone formatting.
         vals[59][2] = patient.getValue(Patient.pfields.cellPhone);
      }
   }
}
