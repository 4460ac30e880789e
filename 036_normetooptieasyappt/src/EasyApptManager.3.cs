/*
 * Keeps the online scheduling website in step with local data through `bean`: appointment types,
 * appointments with their patients, insurances, the notification message and a shared
 * enable/disable record. Most operations are `DoWork` handlers. The sender, when not null, is a
 * `BackgroundWorker` used only for progress reports, and a null `e.Argument` makes the handler
 * load its data from `admin` or the settings. Upload state is kept in the status XML read by
 * `readStatusInfo` and written by `saveStatusInfo`/`saveStatusNow`, including upload times and the
 * JSON enable record. Bulk operations delete the online rows first and then batch-upload, and most
 * end with `closeConnection`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using normeto.opti.easyappt;
using System.Web;
using Newtonsoft.Json;
using System.Diagnostics;
using static normeto.opti.utilities.CrystalGUI;
using static normeto.libs.IniSettings;
using static normeto.libs.CNIcomponent;

namespace normeto.opti.easyappt
{
    public partial class EasyApptManager : IExternalAppointmentSync, IExternalProviderScheduleSync
    {
        #region Appointment Types

        #region Update Appointment Types

        /// <summary>
        /// With no argument, merges the schedule page definitions with the saved appointment-type
        /// list and uploads the merged set. With an argument, it uploads the given
        /// `ScheduleApptType[]` directly. Each definition starts inactive and only becomes active
        /// if a saved entry matches it and that entry's `active` flag is set.
        /// </summary>
        private void addApptTypes(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(20, "Appointment Types");
            }
            if (e == null || e.Argument == null)
            {
                List<string> appts = null;
                // Reads the default appointment types from the schedule page definitions; these
                // decide which types exist, and the saved list only overrides their text,
                // description, active flag and slots.
                string rawData = admin.readSchedPageDefs();
                ScheduleApptType[] defaultApptTypes = ScheduleApptType.getScheduleApptTypes(rawData);
                try
                {
                    // The semaphore guards the configuration settings. The wait result is not
                    // checked, so the read runs even after `configurationTimeout` passes.
                    // `Release` sits in `finally`, and a `SemaphoreFullException` from it is
                    // swallowed.
                    EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                    try
                    {
                        appts = EasyApptSettings.getValue<List<string>>(EasyApptSettings.Settings.ApptTypeList);
                    }
                    catch (Exception)
                    {
                        // A saved list that cannot be read is replaced by an empty list and the
                        // type update time is stamped. `appts` stays null, so every type is
                        // uploaded inactive with its default text.
                        EasyApptSettings.setValue(EasyApptSettings.Settings.ApptTypeList, new List<string>(), true);
                        saveStatusNow("AptTypLastUpdateTime");
                    }
                }
                finally { try { EasyApptBean.changingConfiguration.Release(); } catch (SemaphoreFullException) { } }

                List<ScheduleApptType> services = new List<ScheduleApptType>();
                foreach (ScheduleApptType dat in defaultApptTypes)
                {
                    var apptType = new EA_Service(dat);
                    apptType.active = false;
                    if (appts != null)
                    {
                        foreach (string appt in appts)
                        {
                            // Saved ids are one higher than `typeid`; for example, a definition
                            // with `typeid` 0 takes the saved entry whose `id` is 1.
                            int id = getIntFromXML(appt, "id");
                            if (id == dat.typeid + 1)
                            {
                                string text = getStrFromXML(appt, "T1");
                                // Saved text is HTML-encoded, so it is decoded before use; an
                                // empty value keeps the definition's default text.
                                if (!string.IsNullOrEmpty(text)) apptType.text = HttpUtility.HtmlDecode(text);

                                string description = getStrFromXML(appt, "T2");
                                if (!string.IsNullOrEmpty(description)) apptType.description = HttpUtility.HtmlDecode(description);

                                apptType.active = getBoolFromXML(appt, "active");

                                List<OnlineApptTypePlanWeek> slots = new List<OnlineApptTypePlanWeek>();
                                // The `slots` element holds JSON for a single week plan, so the
                                // list always has exactly one entry. A JSON `null` would add a
                                // null element.
                                slots.Add(json2obj<OnlineApptTypePlanWeek>(getStrFromXML(appt, "slots")));

                                apptType.slots = slots;
                                // Only the first matching saved entry is applied.
                                break;
                            }
                        }
                    }
                    services.Add(apptType);
                }
                setOnlineApptTypes(services.ToArray(), bw);
            }
            else
            {
                ScheduleApptType[] apptTypes = (ScheduleApptType[])e.Argument;
                setOnlineApptTypes(apptTypes, bw);
            }

        }

        /// <summary>
        /// Converts the active types to online form and replaces every service on the website with
        /// them. It throws if the input is null or empty, if the delete fails, or if the upload
        /// count differs from the number sent. Inactive types are skipped, so the website ends up
        /// holding only active ones.
        /// </summary>
        private void setOnlineApptTypes(ScheduleApptType[] apptTypes, BackgroundWorker bw)
        {
            int i = 0;
            if (apptTypes != null && apptTypes.Length > 0)
            {
                List<OnlineApptType> onlineApptTypes = new List<OnlineApptType>();
                List<string> names = new List<string>();
                foreach (ScheduleApptType dat in apptTypes)
                {
                    // Progress climbs from 20 by a share of `minimum_wait_seconds` proportional to
                    // how many types have been handled so far. The counter also advances for
                    // skipped inactive types.
                    if (bw != null) bw.ReportProgress(20 + minimum_wait_seconds * i++ / apptTypes.Length);
                    if (dat.inactive)
                    {
                        continue;
                    }
                    OnlineApptType apptType = toOnlineApptType(dat);
                    names.Add(apptType.name);
                    onlineApptTypes.Add(apptType);
                }
                closeConnection();
                log(NORMETOAdmin.ScheduleYourExamLogType.Description, "Appointment Types:" + string.Join(", ", names.ToArray()));
                // Existing services are deleted before the upload so the website never keeps types
                // missing from this list. A failure here throws before any new type is sent.
                if (!bean.deleteServices()) throw new ApplicationException("Error adding Appointment Types to Appointment website");
                if (bw != null) bw.ReportProgress(75);
                // `batchUpload` returns how many rows were stored; anything short of the full list
                // counts as failure.
                if (bean.batchUpload(onlineApptTypes) != onlineApptTypes.Count) throw new ApplicationException("Error adding Appointment Types to Appointment website");
            }
            else
            {
                throw new ApplicationException("Error adding NO Appointment Types to Appointment website");
            }
        }

        #endregion

        #region Get Appointment Types

        public OnlineApptType[] getOnlineApptTypes()
        {
            return getOnlineApptTypes(null, null);
        }

        /// <summary>
        /// Fetches the services currently stored on the website. A null result from `bean` is
        /// turned into an exception, so callers get either an array or a throw.
        /// </summary>
        public OnlineApptType[] getOnlineApptTypes(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(20, "Appointment Types");
            }
            OnlineApptType[] onlineAppts = bean.getServices();
            if (onlineAppts == null) throw new ApplicationException("Error adding Appointment Types to Appointment website");
            return onlineAppts;
        }

        #endregion
        #endregion
        #region Appointments (update/updateFull/add/delete procedures - private)

        /// <summary>
        /// Full reset: the out-of-sync flag is cleared first, then every online appointment and
        /// patient is replaced through `addAppointments`. That call is given a null argument, so it
        /// loads schedules from five days ago onward.
        /// </summary>
        public void resetAppointments(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(0, "Appointments");
            }
            this.setOutOfSync(false);
            if (bw != null) bw.ReportProgress(10);
            addAppointments(sender, null);
            if (bw != null) bw.ReportProgress(100);
            closeConnection();
        }
        /// <summary>
        /// Incremental resync: clears the out-of-sync flag and sends only the schedules changed
        /// since their last upload. Depending on the INI method and the number of changes, it may
        /// still fall back to a full reset.
        /// </summary>
        public void resyncAppointments(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(0, "Appointments");
            }
            this.setOutOfSync(false);
            if (bw != null) bw.ReportProgress(10);
            updateAppointments(sender, null);
            if (bw != null) bw.ReportProgress(100);
            closeConnection();
        }

        /// <summary>
        /// Deleting appointments comes first so that patients whose appointments were just removed
        /// are then caught by `deletePatientsWithoutAppointments`. Both calls must succeed for the
        /// method to return true, and the `&amp;&amp;` skips the patient delete when the
        /// appointment delete fails.
        /// </summary>
        private bool deleteAppointments(object sender, DoWorkEventArgs e)
        {
            log(NORMETOAdmin.ScheduleYourExamLogType.Description, "Removing Appointments and Patients");
            return bean.deleteAppointments() && bean.deletePatientsWithoutAppointments();
        }

        /// <summary>
        /// Replaces every online appointment and its patients with the given schedules, or with
        /// those from five days ago onward when no `List&lt;Schedule&gt;` argument is passed. After
        /// the upload, a second worker stamps each schedule with its upload time. Any failed delete
        /// or short upload throws `ApplicationException`.
        /// </summary>
        private void addAppointments(object sender, DoWorkEventArgs e)
        {
            AuditLog_RecordAction.AddWrapper auditLogging = null;
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(10, "Appointments");
            }
            List<normeto.libs.Schedule> arr = new List<normeto.libs.Schedule>();

            // An argument of any other type is ignored and the schedules are loaded from `admin`
            // instead.
            if (e != null && e.Argument != null && e.Argument is List<normeto.libs.Schedule>)
            {
                arr = (List<normeto.libs.Schedule>)e.Argument;
                if (bw != null) bw.ReportProgress(15);
            }
            else
            {
                DateTime? minimum = DateTime.Today.AddDays(-5);
                normeto.libs.Schedule[] addArr = admin.getScheds4Online(minimum, null, out auditLogging);
                if (bw != null) bw.ReportProgress(15);
                foreach (normeto.libs.Schedule a in addArr)
                    arr.Add(a);
            }

            List<OnlinePerson> onlinePatients = new List<OnlinePerson>();
            List<int> recordedCustomerIDs = new List<int>();
            List<OnlineAppointment> onlineAppts = new List<OnlineAppointment>(arr.Count);

            foreach (normeto.libs.Schedule s in arr)
            {
                // Canceled or deleted schedules and those with `acctid` 1 are not uploaded. They
                // are still kept in `arr`, so they get an upload stamp afterwards.
                if (!normeto.libs.Schedule.SchedStatus.canceled.Equals(s.getSchedStatus()) && !s.deleted && s.acctid != 1)
                {
                    OnlineAppointment appt = toOnlineAppointment(s);
                    onlineAppts.Add(appt);
                    // Each customer is looked up and uploaded once. For example, three
                    // appointments for customer 42 give three appointments but one patient.
                    if (recordedCustomerIDs.Contains(appt.customerid)) continue;
                    Patient patient = admin.getPatient(appt.customerid, out auditLogging);
                    OnlinePerson p = toOnlinePatient(patient);
                    if (patient == null)
                    {
                        // When the patient record cannot be found, the appointment is pointed at
                        // `blank_customer` and that customer id is not recorded, so a later
                        // appointment for the same id looks it up again.
                        appt.customerid = blank_customer;
                    }
                    else
                    {
                        onlinePatients.Add(p);
                        recordedCustomerIDs.Add(appt.customerid);
                    }
                }
            }
            if (bw != null) bw.ReportProgress(20);
            log(NORMETOAdmin.ScheduleYourExamLogType.Description, "Removing Online Appointments");
            // All online appointments and orphaned patients are removed before the upload, so a
            // failure after this point leaves the website short until the next successful run.
            if (!deleteAppointments(sender, e)) throw new ApplicationException("Unable to reset Appointments on website");
            // The segment size equals the appointment count, so appointments go up in a single
            // batch. Patients come one per distinct customer with a found record, so there are
            // never more patients than appointments and they also fit in one batch. With zero
            // appointments, neither loop body runs.
            int Segment_Size = onlineAppts.Count;
            for (int i = 0; i < onlineAppts.Count; i += Segment_Size)
            {
                if (bw != null)
                {
                    // Appointment progress maps 0–100% of the list onto 20–60, and patient
                    // progress below maps onto 60–100. With a single batch, only the starting
                    // values 20 and 60 are reported.
                    int percent = i * 100 / onlineAppts.Count;
                    bw.ReportProgress(20 + ((int)(percent * .4)));
                }
                int count = i + Segment_Size < onlineAppts.Count ? Segment_Size : onlineAppts.Count - i;
                try
                {
                    log(NORMETOAdmin.ScheduleYourExamLogType.Transaction, "Upload a batch of " + count + " Appointments");
                    // A short count is thrown inside the `try`, so it is logged and rewrapped by
                    // the `catch` just like a transport error.
                    if (bean.batchUpload(onlineAppts.GetRange(i, count)) != count) throw new ApplicationException("Error adding Appointments to Appointment website");
                }
                catch (Exception ex)
                {
                    log(ex);
                    throw new ApplicationException("Error adding Appointments to Appointment website", ex);
                }
            }
            for (int i = 0; i < onlinePatients.Count; i += Segment_Size)
            {
                if (bw != null)
                {
                    int percent = i * 100 / onlinePatients.Count;
                    bw.ReportProgress(60 + ((int)(percent * .4)));
                }
                int count = i + Segment_Size < onlinePatients.Count ? Segment_Size : onlinePatients.Count - i;
                {
                    try
                    {
                        log(NORMETOAdmin.ScheduleYourExamLogType.Transaction, "Upload a batch of " + count + " Patients");
                        if (bean.batchUpload(onlinePatients.GetRange(i, count)) != count) throw new ApplicationException("Error adding Patients to Appointment website");
                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException("Error adding Patients to Appointment website", ex);
                    }
                }
            }

            // Runs on its own worker, so this method returns before the stamps are written. Any
            // errors there are only logged.
            BackgroundWorker bw2 = new BackgroundWorker();
            bw2.DoWork += new DoWorkEventHandler(setUploadedTime);
            bw2.RunWorkerAsync(arr);
        }

        /// <summary>
        /// Writes the same `uploaded` time into every schedule's `easyappt_xml` and saves it
        /// through `admin`. `updateAppointments` later skips schedules not modified after this
        /// time. A failure on one schedule is logged and the loop continues; a failure outside the
        /// loop, such as a wrong argument type, is logged too.
        /// </summary>
        private void setUploadedTime(object sender, DoWorkEventArgs e)
        {
            try
            {
                List<normeto.libs.Schedule> s2 = (List<normeto.libs.Schedule>)e.Argument;
                DateTime date = getSoon();
                foreach (normeto.libs.Schedule ss in s2)
                {
                    try
                    {
                        // The "O" round-trip format keeps the full precision and kind, so the
                        // later `DateTime.TryParse` in `updateAppointments` can read it back for
                        // the comparison.
                        ss.easyappt_xml = updateXML(ss.easyappt_xml, "uploaded", date.ToString("O"));
                        admin.updateSchedXml(ss, date);
                    }
                    catch (Exception ex)
                    {
                        log(NORMETOAdmin.ScheduleYourExamLogType.error, "Error updating upload time\n" + toString(ss) + "\n" + Logger.ExceptionString(ex, false));
                        Logger.WriteError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.error, "Error updating upload time\n" + Logger.ExceptionString(ex, false));
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Splits schedules from five days ago onward into uploads and deletions, skipping those
        /// not modified since their last upload. It then picks a strategy from the INI settings:
        /// one call per schedule, a full reset, or by default one of these chosen by the number of
        /// changes.
        /// </summary>
        private void updateAppointments(object sender, DoWorkEventArgs e)
        {
            AuditLog_RecordAction.AddWrapper auditLogging = null;
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(10, "Appointments");
            }

            DateTime? minimum = DateTime.Today.AddDays(-5);
            normeto.libs.Schedule[] updateArr = admin.getScheds4Online(minimum, null, out auditLogging);
            if (bw != null) bw.ReportProgress(15);

            List<normeto.libs.Schedule> updates = new List<normeto.libs.Schedule>();
            List<normeto.libs.Schedule> deletes = new List<normeto.libs.Schedule>();
            foreach (normeto.libs.Schedule dat in updateArr)
            {
                // Schedules with `acctid` 1 fall into neither branch and are ignored whether or
                // not they are canceled.
                if (!normeto.libs.Schedule.SchedStatus.canceled.Equals(dat.getSchedStatus()) && !dat.deleted && !(dat.acctid == 1))
                {
                    if (!string.IsNullOrEmpty(dat.easyappt_xml))
                    {
                        DateTime d;
                        // A schedule is skipped only when it has both a parsable `uploaded` time
                        // and a modified date on or before it. For example, uploaded 10:00 and
                        // modified 9:59 is skipped, while modified 10:01 is queued. A missing or
                        // unparsable stamp, or no modified date, always queues it.
                        if (DateTime.TryParse(getStrFromXML(dat.easyappt_xml, "uploaded"), out d))
                            if (dat.lastModifiedDate.HasValue && dat.lastModifiedDate.Value <= d)
                                continue;
                    }
                    updates.Add(dat);
                }
                else if ((normeto.libs.Schedule.SchedStatus.canceled.Equals(dat.getSchedStatus()) || dat.deleted) && !(dat.acctid == 1))
                {
                    if (!string.IsNullOrEmpty(dat.easyappt_xml))
                    {
                        DateTime d;
                        if (DateTime.TryParse(getStrFromXML(dat.easyappt_xml, "uploaded"), out d))
                            if (dat.lastModifiedDate.HasValue && dat.lastModifiedDate.Value <= d)
                                continue;
                    }
                    deletes.Add(dat);
                }
                else
                {
                    continue;
                }
            }
            int findingMethod = GetIniValue<int>(IniSettings.Settings.EasyApptUpdateMethod);
            // The threshold defaults to 10 changes and is replaced only by a positive INI value.
            int minimumToSwitchToNewSys = 10;
            int userMinimumValue = GetIniValue<int>(IniSettings.Settings.EasyApptUpdateMethodMinBatch);
            if (userMinimumValue > 0) minimumToSwitchToNewSys = userMinimumValue;
            log(NORMETOAdmin.ScheduleYourExamLogType.Description, "SYEAppointment=" + findingMethod + " and updates=" + (updates.Count + deletes.Count) + " and minimum batch=" + minimumToSwitchToNewSys);
            switch (findingMethod)
            {
                case (int)NORMETOAdmin.BatchUpdateAppointmentsToSYEMethods.OnlyIndividualUpdates:
                    {
                        getSynchronizeLockForAllClientsAndOnline(true);
                        // Each change is sent synchronously, in order: all updates first, then all
                        // deletions, each wrapped in a new `DoWorkEventArgs`.
                        foreach (normeto.libs.Schedule s in updates) appointmentUpdate(null, new DoWorkEventArgs(s));
                        foreach (normeto.libs.Schedule s in deletes) appointmentDelete(null, new DoWorkEventArgs(s));
                        break;
                    }
                case (int)NORMETOAdmin.BatchUpdateAppointmentsToSYEMethods.OnlyBackgroundSystem:
                    {
                        // The full reset ignores the computed lists and re-uploads every
                        // qualifying schedule after deleting all online appointments.
                        addAppointments(sender, null);
                        break;
                    }
                default:
                    {
                        // For example, with the default threshold of 10, 4 updates and 3 deletions
                        // (7) go one by one, while 12 changes trigger a full reset.
                        if (updates.Count + deletes.Count < minimumToSwitchToNewSys)
                            goto case (int)NORMETOAdmin.BatchUpdateAppointmentsToSYEMethods.OnlyIndividualUpdates;
                        else goto case (int)NORMETOAdmin.BatchUpdateAppointmentsToSYEMethods.OnlyBackgroundSystem;
                    }
            }
        }

        #endregion

        #region Insurances - update procedures (public/private)

        /// <summary>
        /// Returns true when insurances were never uploaded or were changed after the last upload.
        /// When no change time is stored yet, the upload time is saved as the change time and false
        /// is returned, so the next check compares equal times. `DateTime.Parse` throws on a
        /// malformed stored value.
        /// </summary>
        private bool insurancesChangedSinceLastUpdate(string status)
        {
            string uploadTime = getStrFromXML(status, "InsurancesUploadTime");
            if (string.IsNullOrEmpty(uploadTime)) return true;
            string lastupdate = getStrFromXML(status, "InsurancesLastUpdateTime");
            if (string.IsNullOrEmpty(lastupdate))
            {
                saveStatusInfo("InsurancesLastUpdateTime", uploadTime);
                return false;
            }
            // A strict comparison, so equal times mean no change. For example, last update 09:00
            // against upload 08:00 returns true.
            return DateTime.Parse(lastupdate) > DateTime.Parse(uploadTime);
        }

        /// <summary>
        /// Uploads insurances only when `insurancesChangedSinceLastUpdate` says so. The upload time
        /// is stamped before the upload starts, so a failed upload still records a new upload time.
        /// </summary>
        public void resetInsurances(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(0, "Insurances");
            }
            string status = readStatusInfo();
            if (insurancesChangedSinceLastUpdate(status))
            {
                saveStatusNow("InsurancesUploadTime");
                List<OnlineSetting> settings = getOnlineSettings();
                // Both flags are stored as lowercase "true"/"false" strings in the settings list
                // fetched just before.
                addSetting(settings, "vision_insurance", EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.BothMedVisOption).ToString().ToLower());
                addSetting(settings, "hide_vision_insurance_checkbox", EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.VisionReqdOption).ToString().ToLower());
                if (bw != null) bw.ReportProgress(20);
                addInsurances(sender, e);
            }
            if (bw != null) bw.ReportProgress(100);
            closeConnection();
        }

        /// <summary>
        /// Returns the active top-level insurances sorted by `Name` with `string.CompareTo`.
        /// Deleted entries and any with a non-zero `ParentId` are dropped.
        /// </summary>
        public static Insurance[] getInsurances()
        {
            List<Insurance> insurances = new List<Insurance>();
            Insurance[] arr = NORMETOAdmin.Admin.getInsurances();
            foreach (Insurance ins in arr)
                if (useThisInsurance(ins))
                    insurances.Add(ins);
            insurances.Sort(CompareIns);
            return insurances.ToArray();
        }

        private static int CompareIns(Insurance x, Insurance y)
        {
            return x.Name.CompareTo(y.Name);
        }

        private static bool useThisInsurance(Insurance s)
        {
            if (s.deleted) return false;
            if (s.ParentId != 0) return false;
            return true;
        }

        /// <summary>
        /// Replaces the website's insurances with the given array, or with `getInsurances()` when
        /// no argument is passed. A supplied array is filtered again with `useThisInsurance`.
        /// </summary>
        private void addInsurances(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(20, "Insurances");
            }
            Insurance[] arr = null;
            if (e == null || e.Argument == null)
            {
                arr = getInsurances();
            }
            else
            {
                arr = (Insurance[])e.Argument;
            }

            if (arr != null && arr.Length > 0)
            {
                List<OnlineInsurance> onlineInsurances = new List<OnlineInsurance>();
                foreach (Insurance ins in arr)
                {
                    if (!useThisInsurance(ins))
                    {
                        continue;
                    }
                    OnlineInsurance onlineInsurance = toOnlineInsurance(ins);
                    onlineInsurances.Add(onlineInsurance);
                }
                if (bw != null) bw.ReportProgress(60);
                List<string> names = new List<string>();
                foreach (OnlineInsurance oi in onlineInsurances) names.Add(oi.Name);
                log(NORMETOAdmin.ScheduleYourExamLogType.Description, "Insurances:" + string.Join(", ", names.ToArray()));
                // Delete and upload share one condition; the `||` skips the upload when the delete
                // fails, and either failure throws.
                if (!bean.deleteInsurances() || bean.batchUpload(onlineInsurances) != onlineInsurances.Count) throw new ApplicationException("Error adding Insurances to Appointment website");
            }
            else
            {
                // With no insurances at all, a default location is sent instead of an empty
                // insurance list.
                if (bw != null) bw.ReportProgress(75);
                log(NORMETOAdmin.ScheduleYourExamLogType.Description, "Insurance set to default");
                if (!bean.addLocation(defaultLocation())) throw new ApplicationException("Error adding Insurances to Appointment website");
            }
        }

        #endregion

        #region Notifications

        public void updateNotificationMessage(string message)
        {
            string key = "email_message";
            // The message is JSON-encoded before it is stored under the "email_message" key; a
            // false result from `updateSetting` throws.
            if (!bean.updateSetting(getOnlineSettings(), key, obj2json(message))) throw new System.ApplicationException("Error saving Email Message to Appointment website.");
        }

        #endregion

        #region Close Connection

        /// <summary>
        /// Identifies who changed the enable record as host name and Windows user joined by a
        /// colon; `getSynchronizeLockForAllClientsAndOnline` compares it to tell this machine's
        /// record from another's.
        /// </summary>
        public static string disablerString()
        {
            return NORMETOAdmin.getHostName() + ":" + Environment.UserName;
        }

        /// <summary>
        /// Overload for automatic, non-manual requests.
        /// </summary>
        public bool getSynchronizeLockForAllClientsAndOnline(bool t)
        {
            return getSynchronizeLockForAllClientsAndOnline(t, false);
        }

        /// <summary>
        /// Reconciles a requested state `t` with the shared "Enabled" record and returns whether
        /// the caller may proceed. An empty record or the plain value "1" is first rewritten as a
        /// JSON `EA_Enable` record, and then the check runs again. Disabling over an enabled record
        /// always proceeds. Re-disabling a disabled record works only for a manual request.
        /// Enabling over another machine's or user's disable, or over one with a different manual
        /// flag, needs confirmation in a dialog.
        /// </summary>
        public bool getSynchronizeLockForAllClientsAndOnline(bool t, bool manually)
        {
            string status = readStatusInfo();
            string beanEnabled = getStrFromXML(status, "Enabled");
            if (string.IsNullOrEmpty(beanEnabled))
            {
                setEnabledForAllClientsAndOnline(false, manually);
                // The recursion expects the next `readStatusInfo` to return the record just saved,
                // so the check then lands in the JSON branch.
                return getSynchronizeLockForAllClientsAndOnline(t, manually);
            }
            else if (beanEnabled.Equals("1"))
            {
                setEnabledForAllClientsAndOnline(true, manually);
                return getSynchronizeLockForAllClientsAndOnline(t, manually);
            }
            else
            {
                EA_Enable enable = json2obj<EA_Enable>(beanEnabled);
                if (enable == null)
                {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error", "Failed to deserialize EA_Enable data.", true);
                    return false;
                }
                else if (enable.enabled.Equals(t) && enable.disabler != null && enable.disabler.Equals(disablerString()) && enable.manually.Equals(manually)) return true;
                else if (enable.enabled & t) return true;
                else if (enable.enabled && !t)
                {
                    // After disabling, the recursive call should find a record owned by this
                    // machine with the same manual flag and return through the first check.
                    if (setEnabledForAllClientsAndOnline(t, manually)) return getSynchronizeLockForAllClientsAndOnline(t, manually);
                    else return false;
                }
                else if (!enable.enabled && !t)
                {
                    if (manually)
                    {
                        if (setEnabledForAllClientsAndOnline(t, manually)) return getSynchronizeLockForAllClientsAndOnline(t, manually);
                        else return false;
                    }
                    else return false;
                }
                else // (!enable.enabled && t)
                {
                    if (!enable.disabler.Equals(disablerString()) || (enable.disabler.Equals(disablerString()) && !enable.manually.Equals(manually)))
                    {
                        // An automatic enable cannot undo a manual disable, so it gives up
                        // silently without showing the dialog.
                        if (!manually && enable.manually) return false;
                        string message = "You are trying to attempting to enable a function that was turned off at " +
                            enable.since.ToShortTimeString() + " by " + (enable.manually ? "user" : "machine") + " " + enable.disabler + ".  " +
                            "Continuing may cause problems with the Online Scheduler.  It is recommended that you Abort this attempt.";
                        DialogResult ans = normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", message, MessageBoxButtons.AbortRetryIgnore);
                        switch (ans)
                        {
                            case DialogResult.Abort: return false;
                            // Retry goes through the single-argument overload, so the retried
                            // request is treated as automatic whatever `manually` was.
                            case DialogResult.Retry: return getSynchronizeLockForAllClientsAndOnline(t);
                            // Ignore takes over the record for this machine with the requested
                            // state.
                            case DialogResult.Ignore: return setEnabledForAllClientsAndOnline(t, manually);
                            default: return false;
                        }
                    }
                    else
                    {
                        return setEnabledForAllClientsAndOnline(t, manually);
                    }
                }
            }
        }

        /// <summary>
        /// Saves a JSON enable record stamped with this machine's identity and the current time,
        /// and sets the matching flags in the online settings list. Enabling sets "enable_website"
        /// and "sync_end". Disabling sets "sync_start", and also clears "enable_website" unless the
        /// version is DoctorsOnly. Settings that cannot be loaded start from an empty list. The
        /// method returns true on every path that completes.
        /// </summary>
        private bool setEnabledForAllClientsAndOnline(bool t, bool manually)
        {
            EA_Enable value = new EA_Enable();
            value.enabled = t;
            value.disabler = disablerString();
            value.manually = manually;
            try
            {
                value.since = getNow();
            }
            catch (Exception)
            {
                value.since = DateTime.Now;
            }
            value.since = NORMETOClock.getNow();
            log(NORMETOAdmin.ScheduleYourExamLogType.Description, (t ? "Enabled" : "Disabled") + (manually ? " Manually" : string.Empty));
            saveStatusInfo("Enabled", obj2json(value));
            List<OnlineSetting> settings = null;
            try
            {
                settings = getOnlineSettings();
            }
            catch (Exception)
            {
                settings = new List<OnlineSetting>();
            }

            DateTime date = DateTime.Now;
            try { date = getNow(); } catch (Exception) { }
            if (t)
            {
                addSetting(settings, "enable_website", t);
                addSetting(settings, "sync_end", date.ToString());
            }
            else
            {
                addSetting(settings, "sync_start", date.ToString());
                if (currentVersion != CrystalGUI.Version.DoctorsOnly) addSetting(settings, "enable_website", t);
            }
            closeConnection();
            return true;
        }

        #endregion

        /// <summary>
        /// Returns the provider limit. DoctorsOnly versions get 10000; otherwise the limit is the
        /// "max_providers" setting, which is stored as a JSON string. A missing, unparsable or
        /// non-positive value gives 2. For example, the stored "\"5\"" gives 5, and "\"0\"" gives
        /// 2.
        /// </summary>
        public int getMaxProviders()
        {
            if (currentVersion == CrystalGUI.Version.DoctorsOnly) return 10000;
            int maxProviders = 2;
            string key = "max_providers";
            string maxProvidersStr = bean.getSetting(key);
            if (string.IsNullOrEmpty(maxProvidersStr)) return maxProviders;
            string num = json2obj<string>(maxProvidersStr);
            int number = 0;
            if (int.TryParse(num, out number) && number > 0) return number;
            return maxProviders;
        }

        /// <summary>
        /// Builds location 1 from the first saved location entry, with fields T1–T4 HTML-decoded
        /// into name, address, phone and hours. With no saved locations it falls back to the
        /// company record instead. In that case `active` is not set and latitude/longitude are
        /// computed from the company address.
        /// </summary>
        private OnlineLocation defaultLocation()
        {
            OnlineLocation loc = new OnlineLocation();
            loc.id = 1;
            List<string> locations = EasyApptSettings.getValue<List<string>>(EasyApptSettings.Settings.LocationList);
            if (locations != null && locations.Count > 0)
            {
                if (locations != null && locations.Count > 0)
                {
                    string location = locations[0];
                    loc.active = true;
                    loc.name = HttpUtility.HtmlDecode(getStrFromXML(location, "T1"));
                    loc.address = HttpUtility.HtmlDecode(getStrFromXML(location, "T2"));
                    loc.phone = HttpUtility.HtmlDecode(getStrFromXML(location, "T3"));
                    loc.hours = HttpUtility.HtmlDecode(getStrFromXML(location, "T4"));
                    loc.latlong = string.Empty;
                    loc.logoURL = string.Empty;
                }
            }
            else
            {
                Company comp = admin.getComp();
                loc.name = format4HTML(comp.name);
                loc.address = format4HTML(comp.address);
                if (!string.IsNullOrEmpty(comp.phone))
                {
                    // Only the first non-empty phone line is kept; for example, "line A\r\nline B"
                    // gives "line A". A phone made only of line breaks splits into nothing and is
                    // used formatted as it is.
                    string[] p = comp.phone.Split(new string[] { "\n", "\r", Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    if (p.Length > 0) loc.phone = p[0];
                    else loc.phone = format4HTML(comp.phone);
                }
                loc.hours = string.Empty;
                loc.latlong = LocationUserControl.getLatLong(comp.address);
                loc.logoURL = string.Empty;
            }
            return loc;
        }

        public void closeConnection()
        {
            bean.closeConnection();
        }

        /// <summary>
        /// Opens a browser page where the scheduler receives an authorization to send mail as
        /// `email`; any answer but Yes does nothing. The server comes from the OnlineScheduler
        /// entry, or the LocalTest one when the testing INI flag is set.
        /// </summary>
        private void promptForGmailToken(String email, int cpmid)
        {
            if (DialogResult.Yes.Equals(normeto.opti.utilities.CustomMessageBox.ShowBox("Authorize online scheduler to use " + email,
                "You have not yet authorized the sending through GMail.  \"Yes\" will open your browser window and allow you to log" +
                " into your GMail account and ALLOW bookings.example to send email messages on your behalf.\n\n" +
                "MAKE SURE YOU ARE LOGGING IN AS " + email, MessageBoxButtons.YesNoCancel)))
            {
                string server = NORMETO_SSH_DB.getServer(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
                if (GetIniValue<bool>(IniSettings.Settings.OnlineSchedulerForTestinOnly)) server = NORMETO_SSH_DB.getServer(NORMETO_SSH_DB.ExternalDB.LocalTest);
                StringBuilder uri = new StringBuilder("https://").Append(server);
                uri.Append("/").Append(SYEFOLDER);
                uri.Append("/save_oauth_send_token.php");

                uri.Append("?cpmid=").Append(cpmid);
                uri.Append("&emailAddress=").Append(HttpUtility.UrlEncode(email));
                // Provider detection is a case-sensitive substring check on the address; addresses
                // that match neither group are sent without a `provider` parameter.
                if (email.Contains("gmail")) uri.Append("&provider=Google");
                else if (email.Contains("microsoft") || email.Contains("outlook") || email.Contains("@hotmail") || email.Contains("@live") || email.Contains("@office365")) uri.Append("&provider=Microsoft");

                if (NORMETOAdmin.DebugMode || "localhost".Equals(server))
                {
                    uri.Append("&XDEBUG_SESSION_START=netbeans-xdebug");
                }

                // A localhost server is reached over plain HTTP, and it also always gets the
                // debugger parameter added above.
                if ("localhost".Equals(server)) { uri.Replace("https://", "http://"); }
                Process.Start(uri.ToString());
            }
        }

        /// <summary>
        /// Queues an appointment upload on a new worker and returns at once. When paused, the
        /// appointment is dropped with only a log entry. When the connection is not allowed, the
        /// out-of-sync flag is set so a later resync picks the appointment up.
        /// </summary>
        public void appointmentAdd(normeto.libs.Schedule s)
        {
            if (isPaused)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.TheBoringStuff, "Trying to add appointment but paused.");
                return;
            }
            if (!okToConnect())
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.error, "Trying to add appointment but not OK to connect.");
                this.setOutOfSync(true);
                return;
            }
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(appointmentAdd);
            bw.RunWorkerAsync(s);
        }

        /// <summary>
        /// Uploads one appointment, stamps it as uploaded, and then uploads its patient when
        /// `acctid` is above 1. `holdup` and `okGo` bracket the work with `isInProcess` set between
        /// them. Any error marks the data out of sync and shows a message instead of throwing. The
        /// `finally` block also runs on the two early returns.
        /// </summary>
        private void appointmentAdd(object sender, DoWorkEventArgs e)
        {
            try
            {
                normeto.libs.Schedule s = (normeto.libs.Schedule)e.Argument;
                if (s.acctid == 1) return;
                // Work done under employee id -5 is not sent.
                if ((-5) == admin.currentEmp.empid) return;

                holdup();
                isInProcess = true;

                AuditLog_RecordAction.AddWrapper auditLogging = null;
                try
                {
                    OnlineAppointment appt = toOnlineAppointment(s);
                    log(NORMETOAdmin.ScheduleYourExamLogType.EmployeeActions, "Add:" + toString(appt));
                    if (!bean.addAppointment(appt)) throw new ApplicationException("Error adding Appointment to online scheduling website.");
                    // The upload stamp uses the same "O" format as `setUploadedTime`, so
                    // `updateAppointments` skips this schedule until it is modified again. A
                    // failure to save the stamp is only logged and does not undo the upload.
                    DateTime date = getSoon();
                    try
                    {
                        s.easyappt_xml = updateXML(s.easyappt_xml, "uploaded", date.ToString("O"));
                        admin.updateSchedXml(s, date);
                    }
                    catch (Exception ex)
                    {
                        log(NORMETOAdmin.ScheduleYourExamLogType.error, "Error updating upload time\n" + toString(s) + "\n" + Logger.ExceptionString(ex, false));
                        Logger.WriteError(ex);
                    }

                    if (s.acctid == 1) s.acctid = 0;
                    Patient patient = null;
                    if (s.acctid > 1)
                    {
                        patient = admin.getPatient(s.acctid, out auditLogging);
                        if (patient != null)
                        {
                            OnlinePerson p = toOnlinePatient(patient);
                            log(NORMETOAdmin.ScheduleYourExamLogType.EmployeeActions, "Add:" + toString(p));
                            // A failed add is treated as success when the patient already exists
                            // online with an id of 2 or more; only a missing patient or a lower id
                            // throws.
                            if (!bean.addPatient(p))
                            {
                                OnlinePerson newDBp = bean.getPatient(patient.acctid);
                                if (newDBp == null || newDBp.id < 2)
                                    throw new ApplicationException("Error adding Appointment Patient to online scheduling website");
                            }
                        }
                        else
                        {
                            log(NORMETOAdmin.ScheduleYourExamLogType.error, "Patient Missing\n" + toString(s));
                        }
                    }
                }
                catch (Exception ex)
                {
                    log(ex);
                    this.setOutOfSync(true);
                    Logger.WriteError(ex);
                    Logger.MessageBoxShow(ex.Message + ".\n\nThis information was not added to the online scheduler" +
                        " because of an error.\nThe system will try again shortly to send this information again.\nThere is no need to contact " +
                        "support unless this message repeats several times.", "Problem Connecting to online scheduler");
                }
            }
            finally
            {
                isInProcess = false;
                okGo();
            }
        }

        /// <summary>
        /// Sends a changed appointment on a new worker as a two-element `object[]` holding the
        /// schedule and the change. Work done under employee id -5 is skipped, and a refused
        /// connection marks the data out of sync instead.
        /// </summary>
        public void appointmentUpdate(normeto.libs.Schedule s, normeto.libs.Schedule.ApptLogChange c)
        {
            if ((-5) == admin.currentEmp.empid) return;
            if (!okToConnect())
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.error, "Trying to update appointment change but not OK to connect.");
                this.setOutOfSync(true);
                return;
            }
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(appointmentChange);
            bw.RunWorkerAsync(new object[] { s, c });
        }
    }
}
