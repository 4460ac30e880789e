/*
 * Converts a local patient record into an RDX patient resource and reads RDX settings from an XML
 * definitions string. Most other members pass their arguments to Data (or data), covering
 * schedules, appointment and exam logs, HL7 entities and services, marketing, PQRS presets, the
 * waitlist, locations, employees and patient demographic lookups. Many overloads fill in defaults
 * such as a discarded audit wrapper, DateTime.Now or null column and condition collections, then
 * call a fuller overload. HL7 patient syncs go through one lazily created shared HL7Sync instance.
 * The fullest sync overload runs only when the HL7Service INI data has Enabled set to true.
 */
using System;
using System.Collections.Generic;
using normeto.opti.topconrdx;
using normeto.opti.uts;
using normeto.opti.allscript;
using normeto.opti.utilities;


namespace normeto.libs
{
	public partial class NORMETOAdmin : NORMETO.VSP.Interface.IAdmin
	{
        #region RDX

        /// <summary>
        /// Builds a new topconrdx Patient from the local Patient p1. It has one identifier, one
        /// name, one address and one communication entry, plus zero to two telecom entries. The
        /// identifier uses system "visus-id" and takes the account id as its value. Nothing in p1
        /// is changed.
        /// </summary>
        private normeto.opti.topconrdx.Patient convertRDX(Patient p1)
        {
            normeto.opti.topconrdx.Patient p2 = new normeto.opti.topconrdx.Patient();
            // The resourceType string is set explicitly on every converted patient as "Patient".
            p2.resourceType = "Patient";
            p2.identifier = new List<Identifier>();
            Identifier id2 = new Identifier();
            id2.system = "visus-id";
            id2.value = p1.acctid.ToString();
            p2.identifier.Add(id2);
            p2.name = new List<Name>();
            Name name2 = new Name();
            name2.family = p1.patient_last_name;
            // The given-name list always has exactly one entry, the first name, even when that
            // value is null or empty.
            name2.given = new List<string>();
            name2.given.Add(p1.patient_first_name);
            p2.name.Add(name2);
            // A null birthday leaves birthDate null. Otherwise the date part is written with a
            // four-digit year and two-digit month and day, so single-digit months and days get a
            // leading zero, and the time of day is dropped.
            p2.birthDate = (p1.birthday == null ? null : ((DateTime)p1.birthday).ToString("yyyy-MM-dd"));
            // 'M' maps to "male" and 'F' to "female". Every other code also falls to "male", so
            // gender is always one of those two strings and is never left unset.
            if (p1.patient_sex == 'M') p2.gender = "male";
            else if (p1.patient_sex == 'F') p2.gender = "female";
            else p2.gender = "male";
            p2.address = new List<normeto.opti.topconrdx.Address>();
            normeto.opti.topconrdx.Address address2 = new normeto.opti.topconrdx.Address();
            address2.city = p1.patient_city;
            address2.line = new List<string>();
            // The first address line is added without any check, so the list always has at least
            // one entry. The second line is added only when it is non-empty, giving one or two
            // lines.
            address2.line.Add(p1.patient_address1);
            if (!string.IsNullOrEmpty(p1.patient_address2)) address2.line.Add(p1.patient_address2);
            address2.postalCode = p1.patient_zip;
            address2.state = p1.patient_state;
            // use "home" and type "both" are fixed for every converted address, whatever the
            // source data.
            address2.use = "home";
            address2.type = "both";
            p2.address.Add(address2);
            p2.telecom = new List<Telecom>();
            // Two parallel rows: row 0 holds the telecom system names and row 1 holds the matching
            // values, paired by index. A new contact channel needs an entry at the same position
            // in both rows.
            string[][] array0 = { new string[] { "phone", "email" }, new string[] { p1.patient_home_phone, p1.getEmailAddress() } };
            for (int i = 0; i < array0[0].Length; i++)
            {
                // A value is skipped when it is null, empty, or exactly equal to the blank phone
                // pattern "(   )    -". A partly filled pattern does not match and is sent as is.
                // With no phone and no email, telecom stays an empty list, not null.
                if (!string.IsNullOrEmpty(array0[1][i]) && !array0[1][i].Equals("(   )    -"))
                {
                    Telecom telecom2 = new Telecom();
                    telecom2.system = array0[0][i];
                    // Every telecom entry that is kept is tagged with use "home".
                    telecom2.use = "home";
                    telecom2.value = array0[1][i];
                    p2.telecom.Add(telecom2);
                }
            }
            // Communication always gets a single entry with language id "en", whatever the
            // patient's data.
            p2.communication = new List<Communication>();
            Communication comm2 = new Communication();
            comm2.language = new Language();
            comm2.language.id = "en";
            p2.communication.Add(comm2);
            return p2;
        }

        /// <summary>
        /// True when the "syncRDX" flag in the definitions XML reads as true, as interpreted by
        /// CNIcomponent.getBoolFromXML.
        /// </summary>
        private bool getRDXinstalled(string sDefs)
        {
            return CNIcomponent.getBoolFromXML(sDefs, "syncRDX");
        }
        /// <summary>
        /// Returns the string stored under "RDX5" in the same definitions XML that getRDXinstalled
        /// reads.
        /// </summary>
        private string rdxfolder(string sDefs)
        {
            return CNIcomponent.getStrFromXML(sDefs, "RDX5");
        }
#endregion

        /// <summary>
        /// Stores the schedule's current externalid against its schedid, using n as the change
        /// time. Returns the data layer's success flag.
        /// </summary>
        public bool updateSchedExternalID(Schedule s, DateTime n)
        {
            return Data.updateScheduleExternalID(s.schedid, s.externalid, n);
        }
        public bool updateSchedExternalID(Schedule s)
        {
            // Uses the local machine clock (DateTime.Now) as the change time, not getCurrentTime
            // as updateSchedWS does.
            return updateSchedExternalID(s, DateTime.Now);
        }
        public bool updateSchedXml(Schedule s, DateTime t)
        {
            // The schedule is serialised with writeXML at call time, so changes made to s after
            // this call are not stored.
            return Data.updateScheduleXML(s.schedid, s.writeXML(), t);
        }

        /// <summary>
        /// Adjusts sign-in and sign-out time accounting on the schedule, then creates it through
        /// Data.createScheduleWS. An appointment log entry of type New is added only when creation
        /// succeeds. The schedule object is changed in place even when creation fails.
        /// </summary>
        public bool updateSchedWS(Schedule sched)
        {
            // The sign-in time is stamped only when it is not already set, so repeated calls keep
            // the first sign-in time.
            if (sched.signedin && sched.signedinTime == null)
            {
                sched.signedinTime = getCurrentTime();
            }

            if (sched.signedout && sched.signedinTime != null)
            {
                // If getCurrentTime returns null, GetValueOrDefault yields DateTime's default
                // value, whose hour and minute are both 0.
                DateTime timeNow = getCurrentTime().GetValueOrDefault();
                // Only the hour and minute parts are used; the date part is ignored. Example:
                // signed in at 9:50 and now 10:15 gives (10 - 9) * 60 + 15 - 50 + 1 = 26 minutes
                // added to signedoutMin. Clearing signedinTime afterwards stops a later call from
                // counting the same span again.
                sched.signedoutMin += (timeNow.Hour - ((DateTime)sched.signedinTime).Hour) * 60 + timeNow.Minute - ((DateTime)sched.signedinTime).Minute + 1;
                sched.signedinTime = null;
            }


            if (Data.createScheduleWS(sched))
            {
                // The log text is the validated date, " at ", the validated time and the status
                // string, all read after the time adjustments above.
                addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.New, DataBean.validateDate(sched.date) + " at " + DataBean.validateTime(sched.time) + " " + sched.getSchedStatusStr());
                return true;
            }
            else
                return false;
        }

        public Schedule[] getSchedsEappoint(int eppointid, int acctid, DateTime? datetime)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Convenience overload that throws away the audit-log wrapper returned by the full
            // overload.
            return getSchedsEappoint(eppointid, acctid, datetime, out alAddWrap);
        }
        public Schedule[] getSchedsEappoint(int eppointid, int acctid, DateTime? datetime, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // When both ids are 0 there is nothing to match, so the data layer is not queried. The
            // caller gets an empty array, not null, and a null wrapper.
            if (eppointid == 0 && acctid == 0)
            {
                alAddWrap = null;
                return new Schedule[0];
            }
            else
            {
                return Data.getSchedsEappoint(eppointid, acctid, datetime, out alAddWrap);
            }
        }

        public Schedule getSched(int schedid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Same lookup as the two-argument overload; the audit wrapper is discarded.
            return getSched(schedid, out alAddWrap);
        }
        public Schedule getSched(int schedid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getSched(schedid, out alAddWrap);
        }

        public Schedule[] getScheds(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passing a null date lets Data.getScheds apply no date restriction of its own; this
            // matches the date overload called with null.
            return Data.getScheds(acctid, null, out alAddWrap);
        }

        public Schedule[] getScheds(int acctid, DateTime? date, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getScheds(acctid, date, out alAddWrap);
        }

        public Schedule[] getSchedsRecurring(int reschedid, DateTime? afterDate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Forwards the recurring-series id and the optional afterDate unchanged.
            return Data.getSchedsRecurring(reschedid, afterDate, out alAddWrap);
        }

        /// <summary>
        /// Returns true only when both schedules are non-null and Schedule.guiEquals considers them
        /// equal. If either is null, even both, the result is false, so the pair counts as changed.
        /// </summary>
        public static bool didNotChange(Schedule a, Schedule b)
        {
            if (a == null || b == null)
                return false;
            return Schedule.guiEquals(a, b);
        }

        public void addScheduleYourExamSetting(string sname, string svalue, int configtype)
        {
            // Data takes configtype first, unlike this method's own argument order. The current
            // employee id is recorded with each setting.
            Data.addScheduleYourExamSetting(configtype, sname, svalue, getCurrentEmpid());
        }

        public string getScheduleYourExamSetting(string sname, int configtype)
        {
            return Data.getScheduleYourExamSetting(configtype, sname);
        }

        public List<string> getScheduleYourExamSettingList(string sname, int configtype)
        {
            // Returns the list stored for the setting name and config type, as read by
            // Data.getScheduleYourExamSettingList.
            return Data.getScheduleYourExamSettingList(configtype, sname);
        }
        public void addScheduleYourExamLog(ScheduleYourExamLogType type, int acctid, int schedid, string notes)
        {
            // Delegates to the two-argument overload, so only type and notes reach the log.
            addScheduleYourExamLog(type, notes);
        }
        public void addScheduleYourExamLog(ScheduleYourExamLogType type, string notes)
        {
            // Each entry records the host name, the OS user name, the numeric log type, the notes
            // prefixed with version and ": ", and the current employee id.
            Data.addScheduleYourExamLog(getHostName(), Environment.UserName, (int)type, version + ": " + notes, getCurrentEmpid());
        }
        public List<string[]> getScheduleYourExamLog(string host)
        {
            // Reads back the exam log entries for one host; each entry is returned as a string
            // array.
            return Data.getScheduleYourExamLog(host);
        }

        public void addTheAppointmentBookLog(TheAppointmentBookLogType type, int acctid, int schedid, string notes)
        {
            // Delegates to the two-argument overload, so only type and notes reach the log.
            addTheAppointmentBookLog(type, notes);
        }
        public void addTheAppointmentBookLog(TheAppointmentBookLogType type, string notes)
        {
            // Same log layout as addScheduleYourExamLog (host, OS user, numeric type,
            // version-prefixed notes, employee id), written through Data.addTheAppointmentBookLog.
            Data.addTheAppointmentBookLog(getHostName(), Environment.UserName, (int)type, version + ": " + notes, getCurrentEmpid());
        }
        public List<string[]> getTheAppointmentBookLog(string host)
        {
            return Data.getTheAppointmentBookLog(host);
        }
        //------------------------------------------------------------------
        public void getSchedBookEmpid(Dictionary<int, int> dic, List<int> list)
        {
            // The caller's dictionary and list are passed in and filled by data.getSchedBookEmpid.
            // Nothing is returned, so any results are in the collections the caller supplied.
            data.getSchedBookEmpid(dic, list);
        }
        #region Security
        public bool runSecurityUpdate()
        {
            // Runs Data.checkSecurity and returns its result unchanged.
            return Data.checkSecurity();
        }
        #endregion

        #region HL7 

        /// <summary>
        /// Lazily creates the single shared HL7Sync instance with double-checked locking. The outer
        /// check skips the lock once the instance exists, and the inner check stops two racing
        /// threads from both constructing one. The instance is assigned before the flag is set.
        /// </summary>
        public static HL7Sync Hl7SyncProp
        {
            get
            {
                if (!hl7Sync_isInit)
                {
                    lock (hl7Sync_lockObj)
                    {
                        if (!hl7Sync_isInit)
                        {
                            hl7Sync = new HL7Sync();
                            hl7Sync_isInit = true;
                        }
                    }
                }

                return hl7Sync;
            }
        }

        // -------------------------------------------------------------------------------

        #region Fulll syncPatient
        public static void hl7SyncPatient(int? patAcctid, HL7Action.ActionType? actionType)
        {
            // Syncs against every HIE system in HIESystem.AllHieSystemsList, with no start date
            // and all flags false.
            hl7SyncPatient(patAcctid, actionType, HIESystem.AllHieSystemsList);
        }

        public static void hl7SyncPatient(int? patAcctid, HL7Action.ActionType? actionType, DateTime? mcStartDT)
        {
            // Keeps the caller's start date, uses all HIE systems, and sets every prompt and sync
            // flag to false.
            hl7SyncPatient(patAcctid, actionType, mcStartDT, HIESystem.AllHieSystemsList, false, false, false, false);
        }

        public static void hl7SyncPatient(int? patAcctid, HL7Action.ActionType? actionType, bool dontPrompt, bool dontSync)
        {
            // No start date; the caller controls only dontPrompt and dontSync.
            hl7SyncPatient(patAcctid, actionType, null, HIESystem.AllHieSystemsList, false, dontPrompt, dontSync, false);
        }

        public static void hl7SyncPatient(int? patAcctid, HL7Action.ActionType? actionType, DateTime? mcStartDT, bool dontPrompt, bool dontSync, bool setMedRecComplete)
        {
            hl7SyncPatient(patAcctid, actionType, mcStartDT, HIESystem.AllHieSystemsList, false, dontPrompt, dontSync, setMedRecComplete);
        }

        public static void hl7SyncPatient(int? patAcctid, HL7Action.ActionType? actionType, HIESystem hieSystem)
        {
            // A null system ends the call with no sync. Otherwise the system is wrapped in a
            // one-element list.
            if (hieSystem == null) return;
            hl7SyncPatient(patAcctid, actionType, new List<HIESystem>(new HIESystem[] { hieSystem }));
        }

        public static void hl7SyncPatient(int? patAcctid, HL7Action.ActionType? actionType, List<HIESystem> hieSystemList)
        {
            // No start date and all flags false, for an explicit list of HIE systems.
            hl7SyncPatient(patAcctid, actionType, null, hieSystemList, false, false, false, false);
        }

        /// <summary>
        /// The full patient sync entry point; every other single-patient overload ends here. It
        /// checks its inputs and the service's enabled flag before handing work to the shared
        /// HL7Sync.
        /// </summary>
        public static void hl7SyncPatient(int? patAcctid, HL7Action.ActionType? actionType, DateTime? mcStartDT, List<HIESystem> hieSystemList, bool showPromptAndWarnForPatient, bool dontPrompt, bool dontSync, bool setMedRecComplete)
        {
            // Returns silently unless the account id is non-null and at least 1, the action type
            // is non-null and not None, and the HIE list is non-empty. For example, account id 0
            // or an empty list does nothing.
            if (!(patAcctid != null && patAcctid >= 1 && actionType != null && !actionType.Value.Equals(HL7Action.ActionType.None)) || !hieSystemList.NotNullOrEmpty())
                return;

            // The HL7Service INI entry must be non-empty and have Enabled true. Otherwise the sync
            // is skipped without any error.
            var s = Admin.getINIData(NORMETOAdmin.INI_FID_Types.HL7Service);
            if (string.IsNullOrEmpty(s) || !CNIcomponent.getBoolFromXML(s, "Enabled"))
                return;

            // This path always passes true as the first argument and uses task type SyncPatient.
            Hl7SyncProp.syncPatient(true, HL7Sync.Task.TaskData.TaskType.SyncPatient, patAcctid, actionType, mcStartDT, hieSystemList, showPromptAndWarnForPatient, dontPrompt, dontSync, setMedRecComplete);
        }
        #endregion Full syncPatient


        public static void hl7SyncPatient(bool async, int acctid, List<DateTime> mcDateList, List<HIESystem> hieSystemList, HL7ServiceSync.SyncPatientOrItem_DataContainer syncPatientOrItem_dataCont, bool showPromptAndWarnForPatient, bool dontPrompt, bool dontSync)
        {
            // Unlike the full overload, this one checks only the HIE list. It reads no INI enabled
            // flag and does no account-id check, and the caller chooses async.
            if (!hieSystemList.NotNullOrEmpty()) return;

            Hl7SyncProp.syncPatient(async, acctid, mcDateList, hieSystemList, syncPatientOrItem_dataCont, showPromptAndWarnForPatient, dontPrompt, dontSync);
        }

        // -------------------------------------------------------------------------------

        public bool hl7EntitySelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls,
                                   bool? orderTablesDesc, int? limit,
                                   HL7BaseEntity hl7Entity, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl,
                                   bool data,
                                   out List<HL7BaseEntity> hl7EntityList)
        {
            // Forwards all selection options; results come back through hl7EntityList and the
            // return value.
            return Data.hl7EntitySelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit,
                                        hl7Entity, colColl, queryCondColl,
                                        data, out hl7EntityList);
        }

        public bool hl7EntityInsert(RensaFen.DatabaseLocation dbLoc, 
                                   HL7BaseEntity hl7Entity,
                                   bool data)
        {
            // A null value-set collection is passed by reference. Whatever Data puts in it is
            // discarded by this overload.
            SqlQueryConditionCollection valueSetColl = null;
            return hl7EntityInsert(dbLoc, hl7Entity, ref valueSetColl, data);
        }
        public bool hl7EntityInsert(RensaFen.DatabaseLocation dbLoc, 
                                   HL7BaseEntity hl7Entity, ref SqlQueryConditionCollection valueSetColl,
                                   bool data)
        {
            // The trailing false argument is fixed for every insert made through this class.
            return Data.hl7EntityInsert(dbLoc, hl7Entity, ref valueSetColl, data, false);
        }

        public bool hl7EntityUpdate(RensaFen.DatabaseLocation dbLoc, 
                                   HL7BaseEntity hl7Entity,
                                   bool data = false)
        {
            // All three by-reference collections start null and whatever Data sets in them is
            // discarded. The data flag defaults to false.
            SqlQueryConditionCollection updateValueSetColl = null;
            SqlQueryConditionCollection updateWhereCondColl = null;
            SqlQueryConditionCollection insertValueSetColl = null;
            return Data.hl7EntityUpdate(dbLoc, hl7Entity, ref updateValueSetColl, ref updateWhereCondColl, ref insertValueSetColl, data);
        }
        public bool hl7EntityUpdate(RensaFen.DatabaseLocation dbLoc, 
                                   HL7BaseEntity hl7Entity, ref SqlQueryConditionCollection updateValueSetColl, ref SqlQueryConditionCollection updateWhereCondColl, ref SqlQueryConditionCollection insertValueSetColl,
                                   bool data)
        {
            // Lets the caller see the update value-set, the update where-conditions and the insert
            // value-set collections that Data leaves in the by-reference arguments.
            return Data.hl7EntityUpdate(dbLoc, hl7Entity, ref updateValueSetColl, ref updateWhereCondColl, ref insertValueSetColl, data);
        }

        public bool hl7EntityUpdate(RensaFen.DatabaseLocation dbLoc, 
                                   SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection queryCondColl, 
                                   ThreadWrapper bwWrap)
        {
            // The SqlQueryOutput produced by the update is discarded; only the success flag is
            // returned.
            SqlQueryOutput output = null;
            return hl7EntityUpdate(dbLoc, valueSetColl, queryCondColl, bwWrap, out output);
        }
        public bool hl7EntityUpdate(RensaFen.DatabaseLocation dbLoc, 
                                   SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection queryCondColl, 
                                   ThreadWrapper bwWrap, 
                                   out SqlQueryOutput output)
        {
            // Updates the rows matched by queryCondColl with the values in valueSetColl. bwWrap is
            // passed to Data unchanged.
            return Data.hl7EntityUpdate(dbLoc, valueSetColl, queryCondColl, bwWrap, out output);
        }

        public bool hl7EntityDelete(RensaFen.DatabaseLocation dbLoc, 
                                   HL7BaseEntity hl7Entity)
        {
            // Deletes using the given entity and returns the data layer's result.
            return Data.hl7EntityDelete(dbLoc, hl7Entity);
        }

        public bool hl7ServiceSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                   bool? orderTablesDesc, int? limit,
                                   HL7Service hl7Service, out List<HL7Service> hl7ServiceList)
        {
            // No HIE filter and no extra columns or conditions.
            return hl7ServiceSelect(dbLoc, selectFromAllTbls, 
                                   orderTablesDesc, limit, 
                                   hl7Service, null, out hl7ServiceList);
        }
        public bool hl7ServiceSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                   bool? orderTablesDesc, int? limit,
                                   HL7Service hl7Service, List<HIESystem> hieSystemList, out List<HL7Service> hl7ServiceList)
        {
            // Adds an optional HIE filter but no extra columns or conditions.
            return hl7ServiceSelect(dbLoc, selectFromAllTbls, 
                                   orderTablesDesc, limit, 
                                   hl7Service, hieSystemList, null, null, out hl7ServiceList);
        }
        /// <summary>
        /// Adds one name condition for each HIE system to the query conditions, then runs the
        /// service select.
        /// </summary>
        public bool hl7ServiceSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                   bool? orderTablesDesc, int? limit,
                                   HL7Service hl7Service, List<HIESystem> hieSystemList, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, out List<HL7Service> hl7ServiceList)
        {
            //query condition for hieSystemList
            if (hieSystemList.NotNullOrEmpty())
            {
                // A new collection is created only when none is supplied. A caller's collection is
                // changed in place, so the name conditions added below stay in it after the call.
                if (queryCondColl == null)
                    queryCondColl = new SqlQueryConditionCollection();

                // Turns the HIE systems into their names, which are matched against the "name"
                // column as strings.
                var nameList = HIESystem.getNameListForListOf(hieSystemList);
                var sqlCol = new SqlColumn("name", SqlColumn.DataType.String);
                for (int i = 0; i < nameList.getCount(); i++)
                {
                    // Each name becomes an EqualTo condition with Or as its own conjunction, added
                    // with And at index path [0, i]. For two systems A and B, the conditions sit
                    // at [0, 0] and [0, 1].
                    queryCondColl.setColumn(
                            new SqlQueryCondition(
                                        new SqlColumnValue(sqlCol, nameList[i]),
                                        SqlQueryCondition.Operator.EqualTo,
                                        SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And,
                                  new List<int?>(new int?[] { 0, i }));
                }
            }

            return Data.hl7ServiceSelect(dbLoc, selectFromAllTbls, 
                                        orderTablesDesc, limit, 
                                        hl7Service, colColl, queryCondColl, out hl7ServiceList);
        }

        /// <summary>
        /// Returns the number of rows matching queryCondColl by selecting count(*) as a single
        /// Int32 column.
        /// </summary>
        public int hl7ServiceSelect_getCount(RensaFen.DatabaseLocation dbLoc, 
                                            SqlQueryConditionCollection queryCondColl, ThreadWrapper bwWrap = null)
        {
            var colColl = new SqlColumnCollection();
            colColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

            // This Data.hl7EntitySelect overload takes the column and condition collections
            // directly and returns a SqlQueryOutput.
            var output = Data.hl7EntitySelect(colColl, queryCondColl, dbLoc, bwWrap);
            if (output != null && output.rowValColl != null && output.rowValColl.ready())
            {
                // Reads the first value of the first row. It returns 0 when the output, its row
                // collection or that row is missing or not ready, so 0 can mean either no rows or
                // a failed query.
                var rowVal = ValneVo.getValueAtIndex(output.rowValColl.rowValueList, 0);
                if (rowVal.ready())
                    return (int)rowVal.colValueList[0].value;
            }

            return 0;
        }

        public bool hl7ServiceSelect_getUnique_HieDb(out List<HL7Service> hl7ServiceList)
        {
            // Fills hl7ServiceList through Data.hl7ServiceSelect_getUnique_HieDb and returns its
            // success flag.
            return Data.hl7ServiceSelect_getUnique_HieDb(out hl7ServiceList);
        }


        public bool hl7PatientSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                   bool? orderTablesDesc, int? limit,
                                   HL7Patient hl7Patient, out List<HL7Patient> hl7PatientList)
        {
            // No extra columns or conditions.
            return hl7PatientSelect(dbLoc, selectFromAllTbls, 
                                   orderTablesDesc, limit, 
                                   hl7Patient, null, null, 
                                   out hl7PatientList);
        }
        public bool hl7PatientSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                   bool? orderTablesDesc, int? limit,
                                   HL7Patient hl7Patient, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, 
                                   out List<HL7Patient> hl7PatientList)
        {
            // Forwards all options and collections unchanged; results come back through
            // hl7PatientList.
            return Data.hl7PatientSelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, 
                                        hl7Patient, colColl, queryCondColl, 
                                        out hl7PatientList);
        }

        public bool hl7ItemSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                    bool? orderTablesDesc, int? limit,
                                   HL7Item hl7Item, 
                                   out List<HL7Item> hl7ItemList)
        {
            // Items have no column or condition overload here; only the entity template and the
            // paging options are passed.
            return Data.hl7ItemSelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, 
                                     hl7Item, out hl7ItemList);
        }

        public bool hl7ActionSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                   bool? orderTablesDesc, int? limit,
                                   HL7Action hl7Action, out List<HL7Action> hl7ActionList)
        {
            // No extra columns or conditions.
            return hl7ActionSelect(dbLoc, selectFromAllTbls, 
                                   orderTablesDesc, limit, 
                                   hl7Action, 
                                   null, null, 
                                   out hl7ActionList);
        }
        public bool hl7ActionSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                   bool? orderTablesDesc, int? limit,
                                   HL7Action hl7Action, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, 
                                   out List<HL7Action> hl7ActionList)
        {
            return Data.hl7ActionSelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, 
                                       hl7Action, colColl, queryCondColl, 
                                       out hl7ActionList);
        }

        public bool hl7ServicePatientSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                           bool? orderTablesDesc, int? limit,
                                           HL7ServicePatient hl7ServicePatient, out List<HL7ServicePatient> hl7ServicePatientList)
        {
            // No extra columns or conditions.
            return hl7ServicePatientSelect(dbLoc, selectFromAllTbls, 
                                           orderTablesDesc, limit, 
                                           hl7ServicePatient, 
                                           null, null, 
                                           out hl7ServicePatientList);
        }
        public bool hl7ServicePatientSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                           bool? orderTablesDesc, int? limit,
                                           HL7ServicePatient hl7ServicePatient, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, 
                                           out List<HL7ServicePatient> hl7ServicePatientList)
        {
            return Data.hl7ServicePatientSelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, 
                                               hl7ServicePatient, colColl, queryCondColl, 
                                               out hl7ServicePatientList);
        }

        public bool hl7ServiceActionSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                            bool? orderTablesDesc, int? limit,
                                            HL7ServiceAction hl7ServiceAction, 
                                            bool data, 
                                            out List<HL7ServiceAction> hl7ServiceActionList)
        {
            // No extra columns or conditions; the data flag is passed through.
            return hl7ServiceActionSelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, 
                                         hl7ServiceAction, null, null, 
                                         data, out hl7ServiceActionList);
        }
        public bool hl7ServiceActionSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, 
                                            bool? orderTablesDesc, int? limit,
                                            HL7ServiceAction hl7ServiceAction, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, 
                                            bool data, 
                                            out List<HL7ServiceAction> hl7ServiceActionList)
        {
            return Data.hl7ServiceActionSelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, 
                                              hl7ServiceAction, colColl, queryCondColl, 
                                              data, out hl7ServiceActionList);
        }

        public bool hl7ServiceActionSelect_getUnique_HieDb(out List<HL7ServiceAction> hl7ServiceActionList)
        {
            // Fills hl7ServiceActionList through Data.hl7ServiceActionSelect_getUnique_HieDb and
            // returns its success flag.
            return Data.hl7ServiceActionSelect_getUnique_HieDb(out hl7ServiceActionList);
        }





        public void saveHl7ServiceSettings()
        {
            // Saves the HL7 service settings through Data; there are no arguments and nothing is
            // returned.
            Data.saveHl7ServiceSettings();
        }

        #endregion HL7




        #region Marketing
        public void updateMarkets(int acctid, List<Market> marketList)
        {
            // Passes the whole market list for the account to Data.updateMarkets.
            Data.updateMarkets(acctid, marketList);
        }
        public List<Market> getMarkets(int acctid, List<long> idList, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Returns the markets for the account and the id list; the audit wrapper comes back
            // through alAddWrap.
            return Data.getMarkets(acctid, idList, out alAddWrap);
        }
        public void getMatchingMarketAcctids(Market market, ref List<int> acctidList)
        {
            // The list is passed by reference, so Data may add to it or replace it.
            Data.getMatchingMarketAcctids(market, ref acctidList);
        }
        /// <summary>
        /// Returns the account ids that Data.getAcctidsWithMarketing reports.
        /// </summary>
        public List<int> getAcctidsWithMarketing()
        {
            return Data.getAcctidsWithMarketing();
        }
        #endregion Marketing




        #region PQRS
        public void checkInsertStandardPqrsDefaultCollection(bool forceUpdate, 
                                                            bool makeMostRecentActive, bool enablePqrs)
        {
            // Passes the three flags to the data layer unchanged.
            Data.checkInsertStandardPqrsDefaultCollection(forceUpdate, makeMostRecentActive, enablePqrs);
        }

        public void updatePqrsDefaultCollection(PqrsPresetCollection pqrsDefaultColl)
        {
            Data.updatePqrsDefaultCollection(pqrsDefaultColl);
        }

        public void deletePqrsDefaultCollection(PqrsPresetCollection pqrsDefaultColl)
        {
            Data.deletePqrsDefaultCollection(pqrsDefaultColl);
        }

        public PqrsPresetBundle getPqrsDefaultBundle()
        {
            // Returns the default PQRS preset bundle from Data.
            return Data.getPqrsDefaultBundle();
        }

        public PqrsPresetCollection getActivePqrsPresetColl()
        {
            // Returns the PQRS preset collection that Data reports as active.
            return Data.getActivePqrsPresetColl();
        }

        public void setPqrsToDefaultPreset()
        {
            // Resets PQRS to the default preset through Data; nothing is returned.
            Data.setPqrsToDefaultPreset();
        }

        public List<WaitlistEntry> selectWaitlistEntry(int? id, int? acctid, int? locid, int? limit)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Discards the audit wrapper from the full overload.
            return selectWaitlistEntry(id, acctid, locid, limit, out alAddWrap);
        }
        public List<WaitlistEntry> selectWaitlistEntry(int? id, int? acctid, int? locid, int? limit, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The int id is widened to long for the data layer. null stays null, and 42 becomes
            // 42L.
            return Data.selectWaitlistEntry((id == null ? null : (long?)((long)id)), acctid, locid, limit, out alAddWrap);
        }
        public bool insertWaitlistEntry(WaitlistEntry wlEntry)
        {
            // The user log entry is written before the insert, whatever the insert's result. The
            // notes are logged as the detail text.
            addUserLog((int)USER_LOG_TYPE.WAIT_LIST, (int)USER_LOG_ACTION.INSERT, wlEntry.notes, 1, wlEntry.acctid);
            return Data.insertWaitlistEntry(wlEntry);
        }
        public bool updateWaitlistEntry(WaitlistEntry wlEntry)
        {
            // Logs the entry id as text before the update runs.
            addUserLog((int)USER_LOG_TYPE.WAIT_LIST, (int)USER_LOG_ACTION.UPDATE, wlEntry.id.ToString(), 1, wlEntry.acctid);
            return Data.updateWaitlistEntry(wlEntry);
        }
        public bool deleteWaitListEntry(WaitlistEntry wlEntry)
        {
            // Logs an empty detail, with the DELETE value also in the fourth argument. The id must
            // have a value: .Value on a null id throws, and by then the log entry has already been
            // written.
            addUserLog((int)USER_LOG_TYPE.WAIT_LIST, (int)USER_LOG_ACTION.DELETE, "", (int)USER_LOG_ACTION.DELETE, wlEntry.acctid);
            return Data.deleteWaitListEntry(wlEntry.id.Value);
        }
        #endregion PQRS





        public bool locationSelectLocid(out List<NORMETOLocation> locList)
        {
            // Fills locList with locations through Data.locationSelectLocid and returns its
            // success flag.
            return Data.locationSelectLocid(out locList);
        }
        public bool locationSelect(out List<NORMETOLocation> locList)
        {
            return Data.locationSelect(out locList);
        }
        public bool locationUpdate(SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection condColl, ThreadWrapper threadWrap = null)
        {
            // threadWrap is optional and defaults to null.
            return Data.locationUpdate(valueSetColl, condColl, threadWrap);
        }
        public bool employeeSelectEmpid(out List<Employee> empList)
        {
            return Data.employeeSelectEmpid(out empList);
        }
        public bool employeeUpdate(SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection condColl, ThreadWrapper threadWrap = null)
        {
            // threadWrap is optional and defaults to null.
            return Data.employeeUpdate(valueSetColl, condColl, threadWrap);
        }



        public bool patientSelectAcctidsOfTestPatients(out List<int> acctidList)
        {
            // Returns the account ids of test patients through
            // data.patientSelectAcctidsOfTestPatients.
            return data.patientSelectAcctidsOfTestPatients(out acctidList);
        }
        public bool patientSelectName(out Patient pat, int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // Always asks the data layer to add audit-log entries (addAL true).
            return Data.patientSelectName(out pat, acctid, true, out alAddWrapList);
        }
        public bool patientSelectName(out Patient pat, int acctid, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // The caller decides through addAL whether audit-log entries are added.
            return Data.patientSelectName(out pat, acctid, addAL, out alAddWrapList);
        }
        public bool patientSelectDateOfBirth(out Patient pat, int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // Always passes addAL true for the single-account lookup.
            return Data.patientSelectDateOfBirth(out pat, acctid, true, out alAddWrapList);
        }
        public bool patientSelectNameGenderDateOfBirth(out Patient pat, int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // Name, gender and date of birth for one account, with addAL always true.
            return Data.patientSelectNameGenderDateOfBirth(out pat, acctid, true, out alAddWrapList);
        }
        public bool patientSelectName(out List<Patient> patList, List<int> acctidList, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // List form: one lookup over many account ids, with addAL true; the patients come back
            // through patList.
            return Data.patientSelectName(out patList, acctidList, true, out alAddWrapList);
        }
        public bool patientSelectDateOfBirth(out List<Patient> patList, List<int> acctidList, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // List form of the date-of-birth lookup, with addAL true.
            return Data.patientSelectDateOfBirth(out patList, acctidList, true, out alAddWrapList);
        }
        public bool patientSelectNameGenderDateOfBirth(out List<Patient> patList, List<int> acctidList, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // List form of the name, gender and date-of-birth lookup, with addAL true.
            return Data.patientSelectNameGenderDateOfBirth(out patList, acctidList, true, out alAddWrapList);
        }
    }
}
