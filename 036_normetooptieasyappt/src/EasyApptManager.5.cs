/*
 * Converts between online appointments or persons and local schedules and patients, and reads and
 * writes the office status flags that control syncing with the online scheduler. A downloaded
 * appointment goes through toSchedule, is merged into any matching local schedule by
 * scheduleUpdate, and is saved with a swapped-in current employee; insurance text in its notes is
 * then copied onto the patient. patientAdd matches or creates the local patient and reports the
 * local account id back through bean. The flags OutOfSync, Debugging, Disconnected, Enabled and
 * Removed are read with readStatusInfo and written with saveStatusInfo, and okToConnect checks
 * them before any connection. Upload work runs on BackgroundWorkers, and each worker is tied to a
 * progress popup in the shared popups list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using normeto.libs;
using Newtonsoft.Json;
using normeto.opti.utilities;
using System.ComponentModel;
using System.Windows.Forms;

namespace normeto.opti.easyappt
{
    public partial class EasyApptManager : IExternalAppointmentSync, IExternalProviderScheduleSync
    {
        /// <summary>
        /// Returns true when any schedule for the same account on the same date has a time that
        /// areEqualTime treats as equal. Provider and type are not compared, so any appointment at
        /// that time on that day counts as a match.
        /// </summary>
        private bool isAppointmentAlreadyDownloaded(Schedule s)
        {
            AuditLog_RecordAction.AddWrapper ulrw = null;
            foreach (Schedule other in admin.getScheds(s.acctid, s.date, out ulrw))
            {
                if (NORMETOAdmin.areEqualTime(other.time, s.time))
                    return true;
            }
            return false;
        }

        private void scheduleUpdate(OnlineAppointment a)
        {
            // The local schedule shares the online appointment's id; it is looked up first so that
            // its stored "uploaded" stamp can be compared before anything is converted.
            Schedule localsched = admin.getSched(a.id);

            //if the last_updated value matches the one saved to us, there is no need to re-save it, and attmpts to do so wreak havoc
            DateTime? local_uploaded = localsched.easyappt_xml.getDateTimeFromXML("uploaded");
            // Skips only when both timestamps exist and match. If either one is missing, the merge
            // and save always run.
            if (a.last_updated.HasValue && local_uploaded.HasValue && NORMETOAdmin.areEqualTime(a.last_updated, local_uploaded))
                return;

            // The converted copy carries the online values and a fresh easyappt_xml (ea1,
            // ea_updates 0 and, when known, uploaded).
            Schedule downloaded = toSchedule(a);
            Schedule update = null;
            bool isUpdate = true;
            // When no local schedule exists, the downloaded schedule is later inserted as a new
            // record rather than merged.
            if (localsched == null)
                isUpdate = false;
            else
                update = localsched.Clone();

            if (isUpdate)
            {
                // Only the booking fields are overwritten; acctid, schedid and createdDate keep
                // their local values, so the local patient link is preserved.
                update.locid = downloaded.locid;
                update.empid = downloaded.empid;
                update.initals = downloaded.initals;
                update.date = downloaded.date;
                update.time = downloaded.time;
                update.Typec = downloaded.Typec;
                update.cancelled = downloaded.cancelled;
                update.confirmed = downloaded.confirmed;
                update.duration = downloaded.duration;

                // In the CBO version, online notes go into alerts, and are appended at most once.
                // For example, alerts "Call first" and notes "New pt" become "Call first New pt",
                // and an empty alerts field becomes just "New pt" after Trim.
                if (CrystalGUI.currentVersion == CrystalGUI.Version.CBO)
                {
                    if (string.IsNullOrEmpty(update.alerts))
                        update.alerts = string.Empty;
                    if (!update.alerts.Contains(downloaded.notes))
                    {
                        update.alerts += " " + downloaded.notes;
                        update.alerts = update.alerts.Trim();
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(update.notes))
                        update.notes = string.Empty;
                    if (string.IsNullOrEmpty(downloaded.notes))
                        downloaded.notes = string.Empty;
                    // Notes are merged line by line. Each non-blank online line that is not
                    // already a substring of the local notes is appended, so downloading the same
                    // appointment again adds nothing.
                    string[] lines = downloaded.notes.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                    bool hasAnew = false;
                    foreach (string line in lines)
                        if (!update.notes.Contains(line.Trim()))
                        {
                            // A single "Added <time>" header comes before the first new line of
                            // each merge. For example, local "Bring glasses" and online "Bring
                            // glasses\r\nNew plan" append the header and then "New plan".
                            if (!hasAnew)
                                update.notes += Environment.NewLine + "Added " + NORMETOClock.getNow().ToString();
                            update.notes += Environment.NewLine + line.Trim();
                            hasAnew = true;
                        }
                }

                if (!string.IsNullOrEmpty(update.easyappt_xml))
                {
                    //i need to know how many updates have occurred
                    int updateCount = 1;
                    // Counts how many times this schedule has been merged from online. A saved
                    // ea_updates of 3 is rewritten as 4.
                    if (int.TryParse(update.easyappt_xml.getStrFromXML("ea_updates"), out updateCount)) //use saved value
                    {
                        updateCount++;
                    }
                    update.easyappt_xml = CNIcomponent.updateXML(update.easyappt_xml, "ea_updates", updateCount.ToString());
                }
                else
                    update.easyappt_xml = downloaded.easyappt_xml;
            }

            Employee originalEmp = admin.currentEmp;
            try {
                log(NORMETOAdmin.ScheduleYourExamLogType.SaveUpdated, "Save Updated:" + toString(downloaded));
                // Saves run under a fixed employee id of -5. The finally block always restores the
                // previous current employee, even when a save or the id update throws.
                admin.currentEmp = new Employee(-5);
                if (isUpdate)
                    admin.updateSched(update, localsched, true, false, true);
                else if (admin.updateSched(downloaded, null, true, false, true) == NORMETOAdmin.UpdateStatus.Success
                    && !a.id.Equals(downloaded.schedid)) //update the easyappts id to match our new id if they differ
                {
                    // Throwing here stops this appointment. The inline comment says it forces a
                    // reconnect and a fresh start.
                    if (!bean.updateAppointmentID(a.id, downloaded.schedid))
                        throw new ApplicationException("ScheduleYourExam.com Error: Error in updating appointment from website");//force a reconnect and to start over
                }
                // Passes the merged schedule, so insurance lines in its notes reach the patient
                // record.
                saveInsuranceToPat(update);
            }finally{
                admin.currentEmp = originalEmp;
            }
        }

        private void appointmentDelete(OnlineAppointment a)
        {
        }

        private void appointmentCancel(OnlineAppointment a)
        {
        }

        /// <summary>
        /// Loads the patient by the schedule's account id. When no patient is found, nothing is
        /// written.
        /// </summary>
        private void saveInsuranceToPat(Schedule s)
        {
            AuditLog_RecordAction.AddWrapper ulrw = null;
            Patient p = admin.getPatient(s.acctid, out ulrw);
            if (p != null)
                saveInsuranceToPat(s.notes, p);
        }

        /// <summary>
        /// Prepends a dated entry to the patient's insurance notes only when the notes hold
        /// insurance text. The earlier ins_notes follow on a new line, so the newest entry stays on
        /// top, e.g. "&lt;today&gt; Updated Online.\tPlanA" followed by the older text.
        /// </summary>
        private void saveInsuranceToPat(string notes, Patient pat)
        {
            try
            {
                if (hasInsuranceInfo(notes))
                {
                    if (pat == null)
                        return;
                    Patient originalPat = pat.Clone();

                    string insInfo = pat.getValue(Patient.pfields.ins_notes);
                    if (!string.IsNullOrEmpty(insInfo))
                        insInfo = Environment.NewLine + insInfo;
                    pat.setPatValue(Patient.pfields.ins_notes, DateTime.Today.ToShortDateString() + " Updated Online." + "\t" + extractInsuranceInfo(notes) + insInfo);
                    // The clone taken before the edit is passed along with the changed patient, as
                    // the prior state.
                    admin.updatePatient(pat, originalPat, true);
                }
            }
            catch (Exception e)
            {
                // Every error is logged and swallowed, so a failure to store insurance never
                // aborts the appointment save that called this.
                Logger.WriteError(e);
            }
        }

        private string extractInsuranceInfo(string notes)
        {
            string s = notes;
            // "Medical Insurance:" is searched first and its label is kept in the result. The
            // plain "Insurance:" fallback skips past its label. For example, "Insurance:
            // PlanA\r\r..." yields "PlanA".
            int i = s.IndexOf("Medical Insurance:");
            if (i < 0)
            {
                i = s.IndexOf("Insurance:");
                if (i >= 0)
                    i += "Insurance:".Length;
            }
            // Returns empty when neither label is present; hasInsuranceInfo relies on this.
            if (i < 0)
                return string.Empty;
            s = s.Remove(0, i);
            s = s.TrimStart();
            // A blank line, written as two carriage returns, ends a block. Without one, the block
            // runs to one character short of the end of the text.
            int j = s.IndexOf("\r\r");
            if (j < 0)
                j = s.Length - 1;
            string medInfo = s.Substring(0, j);

            // The vision label is searched only in the text from the medical block onward, so it
            // is found only when it follows the medical section.
            i = s.IndexOf("Vision Insurance:");
            if (i < 0)
                return medInfo.Replace("\r", "\t");
            s = s.Remove(0, i);
            s = s.TrimStart();
            j = s.IndexOf("\r\r");
            if (j < 0)
                j = s.Length - 1;
            string visionInfo = s.Substring(0, j);

            // When both blocks are found, the medical and vision blocks are joined with a newline.
            string results = medInfo.Replace("\r", "\t") + Environment.NewLine + visionInfo.Replace("\r", "\t");

            return results;
        }

        private bool hasInsuranceInfo(string notes)
        {
            // Runs the full extraction and only checks that the result is non-empty.
            return !string.IsNullOrEmpty(extractInsuranceInfo(notes));
        }

        /// <summary>
        /// Matches the online person to one local patient, or creates a new patient, then tells the
        /// online side the local account id and stores it in o.id.
        /// </summary>
        private void patientAdd(OnlinePerson o, int providerid, int locid)
        {
            AuditLog_RecordAction.AddWrapper ulrw = null;
            if (o == null)
                return;
            Patient p = null;
            // A blank first name becomes a single space and a missing phone becomes empty before
            // searching and creating.
            if (string.IsNullOrEmpty(o.first_name)) o.first_name = " ";
            if (string.IsNullOrEmpty(o.phone_number)) o.phone_number = string.Empty;

            Patient[] resultPats = admin.getPatsWhere(o.first_name, o.last_name, o.birthdate, string.Empty, out ulrw, true); //didn't count distinct, so need more work to compare
            // Only an exact single match is reused. Zero or several matches (the search does not
            // distinguish duplicates) lead to a new record.
            if (resultPats != null && resultPats.Length == 1)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.Save, "Existing Patient found:" + o.last_name + "," + o.first_name + " " + o.birthdate.GetValueOrDefault().ToShortDateString());
                p = resultPats[0];
                // For the reused patient, only the cell phone and email are refreshed from the
                // online data.
                p.setPatValue(Patient.pfields.cellPhone, Utilities.displayPhone(o.mobile_number, Utilities.DisplayPhoneType.DashDELIMS));
                p.setPatValue(Patient.pfields.Email_Address, o.email);
            }
            else
            { // create new customer
                p = toPatient(o);
                p.acctid = 0;
                p.locid = locid;
                // The booking provider's id is recorded as the professional referral on the new
                // patient.
                p.setPatValue(Patient.pfields.Professional_Referral, providerid.ToString());
                p.setPatValue(Patient.pfields.patReferredType, string.Empty);
                // Without an external search handler, the patient is created locally. Otherwise
                // the external system creates it, and it is expected to fill in p.acctid.
                if (admin.getExternalSearchHandler() == null)
                {
                    p.acctid = admin.createPatient(p);
                    log(NORMETOAdmin.ScheduleYourExamLogType.Save, "Created Pt " + p.acctid + ":" + toString(o));
                }
                else
                {
                    try 
                    {
                        // Fields the online data leaves empty are set to blank or space values
                        // before the patient is handed to the external system.
                        p.patient_sex = ' ';
                        p.patient_middle_name = " ";
                        p.patient_title = string.Empty;
                        p.patient_address2 = string.Empty;
                        admin.getExternalSearchHandler().updatePatient(p);
                        // An acctid of 0 means the external system did not create the patient. The
                        // user is asked to retry and the method returns before any id is sent
                        // online.
                        if (p.acctid == 0)
                        {
                            log(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, NORMETOAdmin.Admin.getExternalSearchHandler().getExternalSystemName() + " returned acctid=0:" + p.getName(out ulrw));
                            Logger.MessageBoxShow("Problem Creating Patient in " + NORMETOAdmin.Admin.getExternalSearchHandler().getExternalSystemName(), "Please Try Again");
                            return;
                        }
                        log(NORMETOAdmin.ScheduleYourExamLogType.Save, "Created Pt " + p.acctid + ":" + toString(o));
                    }
                    catch (ApplicationException ex)
                    {
                        log(ex);
                        Logger.WriteError(ex);
                        // Any exception from the external system falls back to creating the
                        // patient locally, so an account id is still produced.
                        p.acctid = admin.createPatient(p);
                        log(NORMETOAdmin.ScheduleYourExamLogType.Save, "Created Pt " + p.acctid + ":" + toString(o));
                    }
                    catch (Exception e)
                    {
                        log(e);
                        Logger.WriteError(e);
                        p.acctid = admin.createPatient(p);
                        log(NORMETOAdmin.ScheduleYourExamLogType.Save, "Created Pt " + p.acctid + ":" + toString(o));
                    }
                }

                //create & save default patrecall
                try
                {
                    int defRecall = -1;
                    string[][] patDefs = NORMETOAdmin.Admin.readPatientDefaults();
                    // The first value of patient-defaults row 8 is read as the default recall type
                    // id. The length checks guard the indexes, and only a positive parsed id (e.g.
                    // "12") creates a recall.
                    if (patDefs.Length >= 9 && patDefs[8].Length >= 1 && int.TryParse(patDefs[8][0], out defRecall) && defRecall > 0)
                    {
                        RecallType rt = NORMETOAdmin.Admin.getRecallType(defRecall);
                        if (rt != null)
                        {
                            // The recall date comes from the recall type applied to today's date.
                            NORMETOAdmin.Admin.createRecall(new PatRecall(p.acctid, 0, NORMETOAdmin.convertDTtoSQL(rt.getDateAfterFullExam(DateTime.Today)), defRecall), null);
                        }
                    }
                }
                catch (Exception eee)
                {
                    // Recall failures are logged and swallowed; the new patient still gets linked
                    // online.
                    log(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, "Error during adding recall\n" + Logger.ExceptionString(eee, false));
                    Logger.WriteError(eee);
                }

                // Duplicates are checked by name and age rather than birth date. The count can
                // include the record just created, so only more than one match flags a possible
                // duplicate in the online person's notes.
                Patient[] samePats = admin.getPatsWhere(o.first_name, o.last_name, NORMETOAdmin.getAge(o.birthdate), null, out ulrw);
                if (samePats != null && samePats.Length > 1)
                    if (string.IsNullOrEmpty(o.notes))
                        o.notes = "Possible Duplicate Record";
                    else
                        o.notes += "\nPossible Duplicate Record\n";
            }
            if (p != null)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.UpdatePatientID, "Update Patient id: " + p.getName(out ulrw) + " old:" + o.id + " new: " + p.acctid);
                // Maps the online person id to the local account id. Failure throws, and the
                // inline comment says this forces a reconnect.
                if (!bean.updatePatientID(o.id, p.acctid))
                    throw new ApplicationException("ScheduleYourExam.com Error: Error in adding new appointment from website");//force a reconnect and to start over
                o.id = p.acctid;
            }
        }

        public void setOutOfSync(bool status)
        {
            setOutOfSync(admin, status);
        }

        /// <summary>
        /// The static outOfSync flag is always set, but the stored status and the log entry are
        /// written only when the value actually changes.
        /// </summary>
        public static void setOutOfSync(NORMETOAdmin admin,bool noSync)
        {
            outOfSync = noSync;
            string settings = readStatusInfo();
            if (noSync != settings.getBoolFromXML("OutOfSync"))
            {
                if (noSync)
                    admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.Disabled,"Flag a RESYNC to start (Disable, Sync, Enable)");
                else
                    admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.Disabled, "Setting RESYNC back to normal once we are enabled");
                saveStatusInfo("OutOfSync", noSync);
            }
        }
        public bool isOutOfSyncOffice()
        {
            return isOutOfSyncOffice(admin);
        }
        public static bool isOutOfSyncOffice(NORMETOAdmin admin)
        {
            string settings = readStatusInfo();
            return isOutOfSyncOffice(settings); 
        }
        /// <summary>
        /// Reads the OutOfSync flag from the stored status XML.
        /// </summary>
        static private bool isOutOfSyncOffice(string status)
        {
            bool isOut = status.getBoolFromXML("OutOfSync");
            return isOut;
        }

        /// <summary>
        /// Clears the stored Removed flag, which getEnabledSetting reports as setting.removed.
        /// </summary>
        public void enableAfterRemoved()
        {
            saveStatusInfo("Removed", false);
        }

        public void setDebugging(bool status)
        {
            setDebugging(admin, status);
        }

        /// <summary>
        /// Writes the Debugging flag every time, then updates the static isDebugModeOn used for
        /// logging.
        /// </summary>
        public static void setDebugging(NORMETOAdmin admin, bool dbug)
        {
            string settings = readStatusInfo();
            saveStatusInfo("Debugging", dbug);
            isDebugModeOn = dbug;
        }
        public bool isDebuggingOffice()
        {
            return isDebuggingOffice(admin);
        }
        public static bool isDebuggingOffice(NORMETOAdmin admin)
        {
            string settings = readStatusInfo();
            return isDebuggingOffice(settings);
        }
        static private bool isDebuggingOffice(string settings)
        {
            bool dbg = settings.getBoolFromXML("Debugging");
            return dbg;
        }

        public void setDisconnected(bool status)
        {
            setDisconnected(admin, status);
        }
        /// <summary>
        /// Mirrors setOutOfSync. The static disconnectedClient flag is always set; the stored flag,
        /// the user log entry (code 1 on disconnect, 2 on reconnect, with the disabler) and the
        /// scheduler log are written only on a change.
        /// </summary>
        public static void setDisconnected(NORMETOAdmin admin, bool isDis)
        {
            disconnectedClient = isDis;
            string settings = readStatusInfo();
            if (isDis != settings.getBoolFromXML("Disconnected"))
            {
                saveStatusInfo("Disconnected", isDis);
                admin.addUserLog(40, isDis ? 1 : 2, " by " + disablerString(), 3);
                admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.Disabled,(isDis?"Dis":"Re")+"connected");
            }
        }
        public bool isDisconnectedOffice()
        {
            return isDisconnectedOffice(admin);
        }
        public static bool isDisconnectedOffice(NORMETOAdmin admin)
        {
            string settings = readStatusInfo();
            return isDisconnectedOffice(settings);
        }
        static private bool isDisconnectedOffice(string settings)
        {
            bool isOut = settings.getBoolFromXML("Disconnected");
            return isOut;
        }
        public bool isEnabledOffice()
        {
            return isEnabledOffice(admin);
        }
        /// <summary>
        /// Empty settings, or any exception while reading or parsing them, count as disabled.
        /// </summary>
        public static bool isEnabledOffice(NORMETOAdmin admin)
        {
            try
            {
                string settings = readStatusInfo();
                if (string.IsNullOrEmpty(settings))
                    return false;
                return isEnabledOffice(settings);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The Enabled value is either "1", which means enabled, or a serialized EA_Enable whose
        /// enabled field decides. A missing value means disabled, and a parse exception propagates
        /// to the caller.
        /// </summary>
        static private bool isEnabledOffice(string status)
        {
            string enabled = status.getStrFromXML("Enabled");
            if (string.IsNullOrEmpty(enabled))
                return false;
            else if (enabled.Equals("1"))
                return true;
            else
            {
                EA_Enable setting = json2obj<EA_Enable>(enabled);
                if (setting.enabled)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Builds a full EA_Enable for each stored form of the Enabled value. In every case,
        /// removed comes from the separate Removed flag and overrides the parsed object.
        /// </summary>
        public EA_Enable getEnabledSetting()
        {
            string status = readStatusInfo();
            string enabledStr = status.getStrFromXML("Enabled");
            bool removed = status.getBoolFromXML("Removed");
            if (string.IsNullOrEmpty(enabledStr))
            {
                EA_Enable setting = new EA_Enable();
                setting.enabled = false;
                setting.removed = removed;
                setting.manually = false;
                setting.disabler = "Default";
                // getNow is preferred for the since stamp; if it throws, the local clock is used
                // and the error is logged.
                DateTime now = DateTime.Now;
                try
                {
                    now = getNow();
                }
                catch (Exception ee)
                { NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, Logger.ExceptionString(ee, false)); }

                setting.since = now;
                return setting;
            }
            else if (enabledStr.Equals("1"))
            {
                EA_Enable setting = new EA_Enable();
                setting.enabled = true;
                setting.removed = removed;
                setting.manually = false;
                setting.disabler = "Default";
                DateTime now = DateTime.Now;
                try
                {
                    now = getNow();
                }
                catch (Exception ex)
                { NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, Logger.ExceptionString(ex, false)); }

                setting.since = now;
                return setting;
            }
            else
            {
                try
                {
                    EA_Enable setting = json2obj<EA_Enable>(enabledStr);
                    setting.removed = removed;
                    return setting;
                }
                catch (Exception)
                {
                    // An Enabled value that cannot be parsed is reported as disabled, with
                    // manually set to true and the disabler "Error".
                    EA_Enable setting = new EA_Enable();
                    setting.enabled = false;
                    setting.removed = removed;
                    setting.manually = true;
                    setting.disabler = "Error";
                    DateTime now = DateTime.Now;
                    try
                    {
                        now = getNow();
                    }
                    catch (Exception ee)
                    { NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, Logger.ExceptionString(ee, false)); }
                    
                    setting.since = now;
                    return setting;
                }
            }
        }

        bool okToConnect()
        {
            string settings = readStatusInfo();
            return okToConnect(settings);
        }
        /// <summary>
        /// isDebugModeOn is refreshed on every check. The gates then run in order: client ignored,
        /// empty settings, office not enabled, office disconnected.
        /// </summary>
        bool okToConnect(string settings)
        {
            isDebugModeOn = isDebuggingOffice(settings);
            if(ignoreSYEOnThisClient)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, "Checking if OK to connect, but client is disabled");
                return false;
            }
            if (string.IsNullOrEmpty(settings))
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, "Checking if OK to connect, but settings were empty");
                return false;
            }
            if (!isEnabledOffice(settings))
                return false;
            if(isDisconnectedOffice(settings))
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, "Checking if OK to connect, but office is Disconnected");
                // A disconnected office returns false right away and starts a background probe; if
                // the probe succeeds, it reconnects later on another worker.
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += testForReconnect;
                bw.RunWorkerAsync();
                return false;
            }
            return true;
        }
        void testForReconnect(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Only every sixth call actually probes. With reconnectAttempts at 0 the probe
                // runs, calls at counts 1 to 5 return, and count 6 probes again.
                if (reconnectAttempts++ % 6 != 0)
                    return;
                if (bean.testMySQLConnection())
                {
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.DoWork += reconnect;
                    bw.RunWorkerAsync();
                }
            }
            catch (ApplicationException ex)
            {
                log(ex);
                // Connection failures whose message starts with "Error: Unable to connect" are
                // only logged; other ApplicationExceptions are also shown to the user.
                if (!ex.Message.StartsWith("Error: Unable to connect"))
                    Logger.MessageBoxShow(ex);
            }
            catch (Exception ex)
            {
                log(ex);
                Logger.WriteError(ex);
            }
        }

        void reconnect(object sender, DoWorkEventArgs e)
        {
            if (NORMETOAdmin.DebugMode)
                Logger.Write("reconnect method called");
            try { 
                // holdup and the okGo in the outermost finally bracket the whole reconnect, even
                // when locking or syncing throws.
                holdup();//make sure nothing else goes on till we're connected
                try{
                    try{
                        if (getSynchronizeLockForAllClientsAndOnline(false))//get lock before starting update
                        {
                            try
                            {
                                if (NORMETOAdmin.DebugMode)
                                    Logger.Write("Achieved Sync Lock");
                                string settings = readStatusInfo();
                                //download any appointments that may have came in since we last connected (prior to checking MySQL connection
                                if (NORMETOAdmin.DebugMode)
                                    Logger.Write("Downloading any outstanding appointments");
                                // Outstanding online appointments are downloaded before the
                                // disconnected flag is cleared and before updateAll pushes local
                                // data.
                                downloadDelayShort(settings);
                                setDisconnected(false);
                                if (NORMETOAdmin.DebugMode)
                                    Logger.Write("Starting updateAll");
                                updateAll(sender, e);
                                if (NORMETOAdmin.DebugMode)
                                    Logger.Write("Finished updateAll");
                            }
                            catch (Exception er)
                            {
                                log(er);
                                // Any failure during the sync puts the office back into the
                                // disconnected state.
                                setDisconnected(true);
                                Logger.MessageBoxShow(er);
                            }
                        }
                        else
                            Logger.Write("reconnect failed because unable to get diasbled lock");
                    }
                    catch (Exception er)
                    {
                        log(er);
                        Logger.MessageBoxShow(er);
                    }
                }
                finally
                {
                    // Whatever the outcome, the lock call is made with false and, if that
                    // succeeds, with true, which the inline comment marks as releasing the lock.
                    if (getSynchronizeLockForAllClientsAndOnline(false))//release the lock
                    {
                        getSynchronizeLockForAllClientsAndOnline(true);
                    }
                }
            }
            finally
            {
                okGo();
            }
        }

        public void closeEverything()
        {
            Logger.Write("In the SYE closeEverything");
            // Closing is refused with an exception while provider uploads are still running.
            if (isUpdatingProviders())
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.CrystalLogoffLogin, "In the SYE closeEverything and Providers are still updating");
                throw new ApplicationException("In the SYE closeEverything and Providers are still updating");
            }
            if (isDoingSomething())
            {
                if(DialogResult.Yes.Equals(System.Windows.Forms.MessageBox.Show("The Online Scheduler website is being updated in the background." +
                    "\n\nIt is recommended that you wait for this process to finish before closing Crystal.  Do you want to wait?" +
                    "\n\nChoosing 'No' will close now and may cause the online scheduler to not function properly.", "Warning ScheduleYourExam.com update in progress", MessageBoxButtons.YesNo)))
                    throw new NORMETOException(); 
                // If the user closes anyway and work is still running, OutOfSync is flagged so the
                // next client starts a full resync.
                if (isDoingSomething())
                {
                    Logger.Write("In the middle of SYE Sync, setting out of Sync flag for next client");
                    log(NORMETOAdmin.ScheduleYourExamLogType.UnexpectedState, "Crystal closed during SYE process");
                    setOutOfSync(true);
                }
            }
            // When the office is disabled, the shared sync lock is released so other clients can
            // take it.
            if(!isEnabledOffice())
                if (getSynchronizeLockForAllClientsAndOnline(false))//release the lock because we're disabled
                {
                    Logger.Write("Enabling SYE for other clients");
                    getSynchronizeLockForAllClientsAndOnline(true);
                }
        }

        public void providerScheduleChanged(int[] empids)
        {
            // An empty id array starts nothing and leaves the in-process flags unchanged.
            if (empids.Length < 1)
                return;
            isInProcess = true;
            isInProcessProviders = true;
            bwProvider = new BackgroundWorker();
            bwProvider.WorkerReportsProgress = true;
            bwProvider.WorkerSupportsCancellation = true;
            bwProvider.DoWork += addProviders;
            bwProvider.RunWorkerCompleted += BwProvider_RunWorkerCompleted;
            bwProvider.ProgressChanged += BwSettings_ProgressChanged;
            popProgressBar(bwProvider);
            List<Employee> emps = new List<Employee>();
            // Employees are loaded and their online provider entries deleted on the calling
            // thread, before the worker starts. The loaded employees are passed to addProviders as
            // the worker argument.
            foreach (int id in empids)
            {
                Employee e = admin.getEmployee(id);
                emps.Add(e);
                bean.deleteProvider(id); //no error checking here really, not sure when this would be needed
            }
            
            bwProvider.RunWorkerAsync(emps.ToArray());
        }

        /// <summary>
        /// Shared completion handler for the provider and settings workers. It clears both
        /// in-process flags and closes the popup whose worker matches the sender.
        /// </summary>
        void BwProvider_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isInProcess = false;
            isInProcessProviders = false;
            CustomMessageBox mybox = null;
            foreach (CustomMessageBox cmb in popups)
                if (cmb.bw.Equals(sender))
                    mybox = cmb;
            if (mybox != null)
            {
                mybox.Close();
                popups.Remove(mybox);
            }
        }

        public void companyScheduleSettingsChanged()
        {
            isInProcess = true;
            // The office update time is stamped before the worker that uploads office info starts.
            saveStatusNow("OfficeLastUpdateTime");
            bwSettings = new BackgroundWorker();
            bwSettings.WorkerReportsProgress = true;
            bwSettings.WorkerSupportsCancellation = true;
            bwSettings.DoWork += updateOfficeInfo;
            bwSettings.RunWorkerCompleted += BwProvider_RunWorkerCompleted;
            bwSettings.ProgressChanged += BwSettings_ProgressChanged;
            popProgressBar(bwSettings);
            bwSettings.RunWorkerAsync();
        }

        /// <summary>
        /// Each popup stores its worker, so the progress and completion handlers can find it by
        /// comparing the sender.
        /// </summary>
        void popProgressBar(BackgroundWorker bw)
        {
            CustomMessageBox mybox = new CustomMessageBox();
            mybox.progressBar1.Value = 0;
            mybox.bw = bw;
            popups.Add(mybox);
            mybox.Text = "Uploading changes to Online Scheduler";
            mybox.Show();
        }

        private void BwSettings_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CustomMessageBox mybox = null;
            foreach(CustomMessageBox cmb in popups)
                if (cmb.bw.Equals(sender))
                    mybox = cmb;
            if (mybox == null)
                return;

            int val = e.ProgressPercentage;
            // Progress above 100 is capped at 100 to stay inside the progress bar's range. The
            // label changes only when the worker reports non-empty text.
            if (val > 100)
                val = 100;
            if (val != mybox.progressBar1.Value)
            {
                mybox.progressBar1.Value = val;
            }
            if (e != null && e.UserState != null && !string.IsNullOrEmpty(e.UserState.ToString()))
                mybox.progressLabel.Text = e.UserState.ToString();
        }

        public void updateChangedConfiguation()
        {
            isInProcess = true;
            // Both the appointment-type and office update times are written into the
            // additional-settings INI data using the workstation time, before the background
            // upload starts.
            string settings = admin.getINIData(NORMETOAdmin.INI_FID_Types.ADDITIONAL_SETTINGS);
            DateTime now = admin.getWStime();
            settings = CNIcomponent.updateXML(settings, "AptTypLastUpdateTime", now.ToString());
            settings = CNIcomponent.updateXML(settings, "OfficeLastUpdateTime", now.ToString());
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.ADDITIONAL_SETTINGS, settings);
            bwSettings = new BackgroundWorker();
            bwSettings.WorkerReportsProgress = true;
            bwSettings.WorkerSupportsCancellation = true;
            bwSettings.DoWork += updateChangedConfiguation;
            bwSettings.RunWorkerCompleted += BwProvider_RunWorkerCompleted;
            bwSettings.ProgressChanged += BwSettings_ProgressChanged;
            popProgressBar(bwSettings);
            bwSettings.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker: the office update time is stamped again, then office info is
        /// uploaded, then appointment types are reset, in that order.
        /// </summary>
        void updateChangedConfiguation(object sender, DoWorkEventArgs e)
        {
            saveStatusNow("OfficeLastUpdateTime");
            updateOfficeInfo(null, null);
            resetApptTypes(null, null);
        }

        public static Schedule toSchedule(OnlineAppointment a)
        {
            Schedule s = new Schedule();
            // An appointment without a start time yields an empty Schedule with default field
            // values.
            if (!a.start.HasValue)
                return s;

            TimeSpan ts = a.end.GetValueOrDefault().Subtract(a.start.GetValueOrDefault());
            // Duration counts only the hours and minutes of the span. 9:00 to 9:45 gives 45, and
            // whole days in the span are not counted.
            int duration = ts.Hours * 60 + ts.Minutes;
            s.date = a.start.GetValueOrDefault().Date;
            // The time of day is stored on DateTime.MinValue's date, so 14:30 becomes 14:30 on
            // 0001-01-01, while the date goes into s.date.
            s.time = DateTime.MinValue.Add(a.start.GetValueOrDefault().TimeOfDay);
            s.duration = duration;
            s.empid = a.providerid;
            s.schedid = a.id;
            s.createdDate = a.book;
            s.acctid = a.customerid;
            s.Typec = a.serviceid;
            s.locid = a.locationid;
            s.currentRoom = string.Empty;
            s.notes = a.notes;
            s.initals = null;
            // Canceled sets cancelled and Confirmed sets confirmed. Every other status leaves both
            // false.
            switch(a.status)
            {
                case OnlineAppointment.Status.Canceled: s.cancelled = true; break;
                case OnlineAppointment.Status.Unavailable: break;
                case OnlineAppointment.Status.Confirmed: s.confirmed = true; break;
            }
            s.easyappt_xml = CNIcomponent.makexml(true, "ea1") + CNIcomponent.makexml("0", "ea_updates");
            if (a.last_updated.HasValue)
                s.easyappt_xml += CNIcomponent.makexml(a.last_updated.Value.ToString("O"), "uploaded");
            s.SYEhash = a.hash;
            return s;
        }
        public static OnlineAppointment toOnlineAppointment(Schedule s)
        {
            OnlineAppointment a = new OnlineAppointment();
            a.end = s.getEndDateTime();
            a.start = s.getDateTime();
            a.notes = formatNotes(s.notes);
            a.id = s.schedid;
            a.status = toOnlineAppointmentStatus(s.getSchedStatus());
            a.book = s.createdDate;
            a.providerid = s.empid;
            // Schedules with no account id (below 1) are sent under blank_customer.
            a.customerid = s.acctid<1?blank_customer:s.acctid;
            a.serviceid = s.Typec;
            a.locationid = s.locid;
            a.hash = s.SYEhash;
            if (!string.IsNullOrEmpty(s.easyappt_xml))
            {
                DateTime dt = DateTime.MinValue;
                // An uploaded stamp that is missing or unparseable leaves last_updated unset.
                if (DateTime.TryParse(s.easyappt_xml.getStrFromXML("uploaded"), out dt))
                    a.last_updated = dt;
            }
            return a;
        }
        static string formatNotes(string notes)
        {
            if (string.IsNullOrEmpty(notes))
                return string.Empty;
            string newline = "{|}";
            // Every line break form is first turned into a marker, one round of doubled markers is
            // collapsed, and the markers become Environment.NewLine again. Because the collapse is
            // a single pass, "A\r\n\r\nB" becomes one break and three breaks in a row become two.
            string newNotes = notes.Replace(Environment.NewLine, newline).Replace("\r", newline).Replace("\n", newline).Replace(newline+newline, newline).Replace(newline, Environment.NewLine);
            StringBuilder sb = new StringBuilder();
            // Besides letters, digits, punctuation and symbols, only these four whitespace
            // characters are kept; every other control or whitespace character is dropped.
            List<char> goodChars = new List<char>( new char[] {'\n', '\r','\t',' '} );
            foreach (char e in newNotes.ToCharArray())
            {
                if (char.IsLetterOrDigit(e) 
                    || char.IsPunctuation(e) 
                    || char.IsSymbol(e) 
                    || goodChars.Contains(e))
                    sb.Append(e);
            }
                
            newNotes = sb.ToString();
            return newNotes;
        }
    }
}
