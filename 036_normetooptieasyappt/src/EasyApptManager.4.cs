/*
 * Pushes local appointment changes to an online scheduler and pulls online changes back into the
 * local schedule. The public entry points check pause and connection state, then hand a Schedule
 * or a status string to a BackgroundWorker. Every worker body runs between holdup() and okGo(),
 * which serialize them on the static oneAtATime semaphore and let the owning thread re-enter by
 * counting threadsDeep. Sync state is an XML status string: readStatusInfo reads it, and
 * saveStatusInfo or writeINIData writes it. Its NextDownloadAfter and LastUpdated keys throttle
 * downloads across clients and set the window of online changes to fetch. Failures usually call
 * setOutOfSync(true), and downloadDelayShort later resyncs an out-of-sync office.
 */
using System;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;
using normeto.libs;
using System.Linq;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Threading;
using System.Windows.Forms;
using static normeto.libs.AuditLog_RecordAction;

namespace normeto.opti.easyappt
{
    public partial class EasyApptManager : IExternalAppointmentSync, IExternalProviderScheduleSync
    {
        /// <summary>
        /// DoWork handler. e.Argument is an object[] holding the Schedule and, optionally, the kind
        /// of change. An empty array returns at once, and the finally block still balances holdup
        /// with okGo.
        /// </summary>
        private void appointmentChange(object sender, DoWorkEventArgs e)
        {
            try
            {
                holdup();
                isInProcess = true;

                object[] arrayVal = (object[])e.Argument;
                Schedule s = null;
                if(arrayVal.Length>0)
                    s = (Schedule)((object[])e.Argument)[0];
                else
                    return;

                // Without a second item the change kind stays Change, which falls to the default
                // branch and does nothing.
                Schedule.ApptLogChange logType = Schedule.ApptLogChange.Change;
                if (arrayVal.Length > 1)
                    logType = (Schedule.ApptLogChange)((object[])e.Argument)[1];

                // Only cancel and clear push anything here: the appointment is sent with status
                // Rescheduled. Deleted and update_priority are accepted and ignored.
                switch (logType) {
                    case Schedule.ApptLogChange.cancel:
                    case Schedule.ApptLogChange.clear:
                        OnlineAppointment a = toOnlineAppointment(s);
                        a.status = OnlineAppointment.Status.Rescheduled;
                        bean.addAppointmentStatus(a);
                        break;
                    case Schedule.ApptLogChange.Deleted:
                        break;
                    case Schedule.ApptLogChange.update_priority:
                        break;
                    case Schedule.ApptLogChange.complete_change:
                        // A completion (signed out) removes the appointment online. appointmentCancel starts a
                        // separate worker, which waits for this job to release the gate.
                        if (Schedule.SchedStatus.signedout.Equals(s.getSchedStatus()))
                            appointmentCancel(s);
                        break;
                    default:
                        break;
                }
            }
            finally
            {
                isInProcess = false;
                okGo();
            }
        }

        /// <summary>
        /// Queues an upload of one changed appointment. Checks run in this order: current employee,
        /// pause, connection.
        /// </summary>
        public void appointmentUpdate(Schedule s)
        {
            // Returns when the current employee id is -5. That is the value scheduleAdd installs
            // through new Employee(-5) while it saves a downloaded appointment.
            if (NORMETOAdmin.Admin.currentEmp.empid == -5)
                return;

            // A paused client drops the change outright; nothing queues it for later.
            if (isPaused)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.pause, "Trying to update appointment but paused.");
                return;//ignore
            }

            // The change is not queued. The only record of it is the out-of-sync flag.
            if (!okToConnect())
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.error, "Trying to update appointment but not OK to connect.");
                setOutOfSync(true);
                return;
            }

            // Each call gets its own worker. Concurrent workers run one at a time, in whatever
            // order they obtain oneAtATime inside holdup.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += appointmentUpdate;
            worker.RunWorkerAsync(s);
        }

        /// <summary>
        /// Worker body for appointmentUpdate. Signed-out appointments are skipped here because
        /// appointmentChange removes them online. Otherwise it uploads the appointment, records the
        /// upload time in the schedule's XML, and then uploads its patient.
        /// </summary>
        private void appointmentUpdate(object sender, DoWorkEventArgs e)
        {
            try
            {
                holdup();
                isInProcess = true;

                AddWrapper aw = null;
                Schedule s = (Schedule)e.Argument;
                try
                {
                    if (!Schedule.SchedStatus.signedout.Equals(s.getSchedStatus()))
                    {
                        OnlineAppointment a = toOnlineAppointment(s);
                        // Instead of uploading, this deletes any online appointment with the same
                        // id.
                        if (s.acctid == 1) //never upload NewPatient
                            bean.deleteAppointment(a.id);
                        else
                        {
                            log(NORMETOAdmin.ScheduleYourExamLogType.Upload, "Uploading update " + toString(s));
                            // Update first. If the update fails and the site has no appointment
                            // under this schedid, it was never uploaded, so it is added. If the
                            // site does have it, the update really failed.
                            if (!bean.updateAppointment(a))
                            {
                                if (bean.getAppointment(s.schedid) == null)
                                {
                                    if (!bean.addAppointment(a)) //The online scheduler site let us know that the update didn't take
                                        throw new ApplicationException("Error updating/adding Appointment on website");
                                }
                                else
                                    throw new ApplicationException("Error updating Appointment on website");
                            }


                            // A failure while recording the upload time is only logged and does
                            // not undo the upload. Patient upload still goes ahead.
                            try
                            {
                                // Prefers the site's last_updated when it is set and later than
                                // DateTime.MinValue. Otherwise it uses getSoon, which is the
                                // database clock plus two seconds.
                                DateTime last_updated = DateTime.MinValue;
                                if (a.last_updated != null && a.last_updated > DateTime.MinValue)
                                    last_updated = a.last_updated.GetValueOrDefault();
                                else
                                    last_updated = getSoon();

                                // Stored as the "uploaded" element in the round-trip "O" (ISO
                                // 8601) format, and also passed to updateSchedXml.
                                s.easyappt_xml = CNIcomponent.updateXML(s.easyappt_xml, "uploaded",last_updated.ToString("O"));
                                admin.updateSchedXml(s, last_updated);
                            }
                            catch(Exception updateTime)
                            {
                                log(NORMETOAdmin.ScheduleYourExamLogType.error, "Error updating the upload time\n"+Logger.ExceptionString(updateTime, false));
                                Logger.WriteError(updateTime);
                            }

                            // When no patient is found for acctid, patient upload is skipped
                            // without error.
                            Patient p = admin.getPatient(s.acctid, out aw);
                            if (p != null)
                            {
                                OnlinePerson onlinePatient = toOnlinePatient(p);
                                log(NORMETOAdmin.ScheduleYourExamLogType.Upload, "Replace Pt " + toString(onlinePatient));
                                // Same update-then-add rule as the appointment, keyed on acctid.
                                if (!bean.updatePatient(onlinePatient))
                                {
                                    if (bean.getPatient(p.acctid) == null)
                                    {
                                        if (!bean.addPatient(onlinePatient)) //The online scheduler site let us know that the update didn't take
                                            throw new ApplicationException("Error updating/adding Appointment Patient on website");
                                    }
                                    else
                                        throw new ApplicationException("Error updating Appointment=>Patient on website");
                                }
                            }

                        }
                    }
                }
                catch (ApplicationException ex)
                {
                    // ApplicationException means the site rejected the data. The user sees a
                    // message that a retry will follow. Any other exception is shown as raw
                    // exception details.
                    log(ex);
                    setOutOfSync(true);
                    Logger.WriteError(ex);
                    Logger.MessageBoxShow(
                            ex.Message + ".\n\nThis information was not added to the online scheduler because of an error.\n" +
                                "The system will try again shortly to send this information again.\n" +
                                "There is no need to contact support unless this message repeats several times.",
                            "Problem Connecting to online scheduler"
                        );
                }
                catch (Exception ex)
                {
                    log(ex);
                    setOutOfSync(true);
                    Logger.MessageBoxShow(ex);
                }
            }
            finally
            {
                // Runs on every path, including early exits, so the gate taken by holdup is
                // released.
                isInProcess = false;
                okGo();
            }
        }


        /// <summary>
        /// Gives a timestamp just after the current database time. Used when no server time is
        /// available.
        /// </summary>
        public static DateTime getSoon()
        {
            return getNow().AddSeconds(2);
        }

        /// <summary>
        /// Reads the clock through NORMETOClock.getNow. Only an ApplicationException whose message
        /// is exactly "No local DB time returned." is retried; any other exception propagates.
        /// </summary>
        public static DateTime getNow()
        {
            DateTime now = DateTime.MinValue;
            int retryCount = 3;
            // The post-decrement allows three attempts: the loop runs with retryCount becoming 2,
            // 1 and 0. There is no pause between attempts.
            while (retryCount-- > 0)
            {
                try
                {
                    now = NORMETOClock.getNow();
                    return now;
                }
                catch (ApplicationException ex)
                {
                    if (ex.Message.Equals("No local DB time returned."))
                    {
                        continue;
                    }
                    throw ex;
                }
            }
            // This message starts with the retried text, so downloadDelayLong's StartsWith check
            // treats it as a quiet skip.
            throw new ApplicationException("No local DB time returned. (repeatedly)");
        }

        /// <summary>
        /// Queues removal of one appointment from the site. Uses the same pause and connection
        /// guards as appointmentUpdate.
        /// </summary>
        public void appointmentDelete(Schedule s)
        {
            if (isPaused)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.pause, "Trying to delete appointment but paused.");
                return;//ignore
            }

            if (!okToConnect())
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.error, "Trying to delete appointment but not OK to connect.");
                setOutOfSync(true);
                return;
            }

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += appointmentDelete;
            worker.RunWorkerAsync(s);
        }

        /// <summary>
        /// Worker body for appointmentDelete. Deletes the appointment by schedid, then asks the
        /// site to drop patients left without appointments, then records the time of the upload.
        /// </summary>
        private void appointmentDelete(object sender, DoWorkEventArgs e)
        {
            try
            {
                holdup();
                isInProcess = true;
                Schedule s = (Schedule)e.Argument;
                // A null Schedule returns early, and okGo still runs in finally.
                if (s == null)
                    return;
                log(NORMETOAdmin.ScheduleYourExamLogType.Upload, "Delete " + toString(s));
                try
                {
                    // Both site calls report success as a bool. A false return becomes an
                    // exception so it reaches the shared catch below.
                    if (!bean.deleteAppointment(s.schedid))
                        throw new ApplicationException("Possible Error deleting Appointment from website "+s.schedid);

                    if (!bean.deletePatientsWithoutAppointments())
                        throw new ApplicationException("Error deleting Appointment Patients from website "+s.schedid);

                    try
                    {
                        // A delete returns no server timestamp, so the upload time is taken from
                        // getSoon.
                        DateTime sooasap = getSoon();
                        s.easyappt_xml = CNIcomponent.updateXML(s.easyappt_xml, "uploaded",sooasap.ToString("O"));
                        admin.updateSchedXml(s, sooasap);
                    }
                    catch (Exception updateTime)
                    {
                        log(NORMETOAdmin.ScheduleYourExamLogType.error, "Error updating the upload time\n" + Logger.ExceptionString(updateTime, false));
                        Logger.WriteError(updateTime);
                    }
                }
                catch (Exception ex)
                {
                    log(ex);
                    setOutOfSync(true);
                    Logger.WriteError(ex);
                    // Rethrown inside DoWork, so BackgroundWorker passes it to RunWorkerCompleted,
                    // not to the caller of appointmentDelete. The logging and setOutOfSync above
                    // are what record the failure.
                    throw new ApplicationException("EasyApptError", ex);
                }
            }
            finally
            {
                isInProcess = false;
                okGo();
            }
        }

        /// <summary>
        /// Cancelling removes the appointment online through appointmentDelete. The pause check is
        /// left to appointmentDelete.
        /// </summary>
        public void appointmentCancel(Schedule s)
        {
            if (!okToConnect())
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.error, "Trying to cancel appointment but not OK to connect.");
                setOutOfSync(true);
                return;
            }

            appointmentDelete(s);
        }

        /// <summary>
        /// Starts a download pass on a background worker. It returns without doing anything for a
        /// client with ignoreSYEOnThisClient set or one whose status says it was removed.
        /// </summary>
        public void appointmentDownload(bool force, EventHandler reloadSchedule)
        {
            if (ignoreSYEOnThisClient)
                return;

            string status = readStatusInfo();

            if (CNIcomponent.getBoolFromXML(status, "Removed")) //As soon as this client is removed, never talk to SYE again (forever).
            {
                return;
            }

            // A forced check goes straight to downloadDelayShort. It skips okToConnect and the
            // LastUpdated/Delay interval check that downloadDelayLong applies.
            if (force)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.check, "Force Check");

                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += downloadDelayShort;
                // Both workers take an object[] of { status, reloadSchedule }, unpacked by index
                // in the handler.
                worker.RunWorkerAsync(new object[] { status, reloadSchedule });
            }
            else
            {
                if (!okToConnect(status))
                    return;

                //Wait for x seconds before accessing the appointments (so it doesn't happen so often)
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += downloadDelayLong;
                worker.RunWorkerAsync(new object[] { status, reloadSchedule });
            }
        }

        /// <summary>
        /// Worker for a non-forced download. It first handles queued messages, then fetches changes
        /// only when the configured Delay has passed since LastUpdated. An empty argument array
        /// makes it read the status itself.
        /// </summary>
        private void downloadDelayLong(object sender, DoWorkEventArgs e)
        {
            object[] arrayVal = (object[])e.Argument;
            string status = string.Empty;
            if (arrayVal.Length > 0)
                status = (string)((object[])e.Argument)[0];
            else
                status = readStatusInfo();

            EventHandler reloadSchedule = null;
            if (arrayVal.Length > 1)
                reloadSchedule = (EventHandler)((object[])e.Argument)[1];


            try
            {
                // Offices not set up as remote show the queued messages through
                // getDisplayMessages. The ones that were displayed are then removed from the queue
                // under the dmesg key.
                if (!IniSettings.GetIniValue<bool>(IniSettings.Settings.ConfiguredForARemoteOffice))
                {
                    List<EA_Location_Message> messages = json2obj<List<EA_Location_Message>>(CNIcomponent.getStrFromXML(status, dmesg));
                    if (messages != null && messages.Count > 0 && !IniSettings.GetIniValue<bool>(IniSettings.Settings.ConfiguredForARemoteOffice))
                    {
                        List<EA_Location_Message> d = getDisplayMessages(messages, "Previously downloaded appointments:" + Environment.NewLine);
                        removeQueueMessages(d);
                    }
                }
            }
            catch (Exception ex)
            {
                log(ex);
            }

            //First Check to see if it is time to reload ScheduleYourExam.com
            try
            {
                // When LastUpdated does not parse, the else branch below handles first start-up
                // instead of checking the interval.
                DateTime lastDownload = DateTime.MaxValue;
                if (DateTime.TryParse(CNIcomponent.getStrFromXML(status, "LastUpdated"), out lastDownload))
                {
                    int delay = CNIcomponent.getIntFromXML(status, "Delay");
                    // A Delay below minimum_wait_seconds is raised to that minimum in the status
                    // string handed on to downloadDelayShort.
                    if (delay < minimum_wait_seconds)
                        status = CNIcomponent.updateXML(status, "Delay", minimum_wait_seconds.ToString());

                    // A download runs once now minus Delay is later than LastUpdated. With Delay
                    // 60 and LastUpdated at 10:00:00, it first runs at a time after 10:01:00.
                    if (getNow().AddSeconds(-delay) > lastDownload)
                    {
                        downloadDelayShort(status, reloadSchedule);
                    }
                }
                else
                {
                    // Runs only on the first pass without a LastUpdated value: refresh office info
                    // and email, then force a download. Clearing the flag first means later passes
                    // without LastUpdated do nothing here.
                    if (initialization)
                    {
                        initialization = false;
                        updateOfficeInfo(sender, new DoWorkEventArgs("force"));
                        updateOfficeEmail(sender, e);
                        // Reads fresh status instead of the copy passed in.
                        downloadDelayShort(readStatusInfo());
                    }
                }
            }
            catch (ApplicationException ex)
            {
                // getNow gave up on the database clock. This pass is skipped silently, and the
                // next pass tries again.
                if (ex.Message.StartsWith("No local DB time returned."))
                    return;

                // The connection-failure box is shown once. messageShown is set and not cleared in
                // this method, so repeated failures are only logged.
                if (ex.Message.Equals("Error: Unable to connect to remote scheduling system"))
                {
                    Logger.WriteError(ex, "During appointmentCheckAndDownload");
                    if(!messageShown)
                        normeto.opti.utilities.CustomMessageBox.ShowBox("The Online Scheduler appears to be unavailable.  Continued attempts to connect will be made.  Please check your internet connection to make sure it is working.", "Error connecting to Online Scheduler");
                    messageShown = true;
                }
                else
                    Logger.MessageBoxShow(ex.Message, ex);
            }
            catch (NullReferenceException ex)
            {
                // A NullReferenceException during the pass turns this client off through
                // turnOffClient, not just reporting it.
                log(ex);
                Logger.WriteError(ex, "During appointmentCheckAndDownload");
                turnOffClient();
            }
            catch (Exception ex)
            {
                log(ex);
                Logger.MessageBoxShow(ex);
            }
        }

        /// <summary>
        /// Returns true only when sync status is OK and the office is not disconnected; in every
        /// other case, including any exception, it returns false. As a side effect it may start a
        /// download, a reconnect test or a re-enable.
        /// </summary>
        public bool isRefreshingSchedule(EventHandler reloadSchedule)
        {
            try
            {
                string status = readStatusInfo();
                AppointmentSyncStatus ass = getSyncStatus(status);

                switch (ass)
                {
                    case AppointmentSyncStatus.OK:
                        try
                        {
                            // Download failures are swallowed here so they cannot change the
                            // result.
                            appointmentDownload(false, reloadSchedule);
                        }
                        catch (Exception) { }

                        // A disconnected office starts testForReconnect on its own worker and
                        // returns false.
                        bool noReasonToShowSchedule = !isDisconnectedOffice(status);
                        //whenever isRefreshingSchedule (normal loading of the schedule) returns true and it affects the SYE status
                        //Run this to force a reconnect
                        if (!noReasonToShowSchedule)
                        {
                            BackgroundWorker testForReconnectWorker = new BackgroundWorker();
                            testForReconnectWorker.WorkerReportsProgress = true;
                            testForReconnectWorker.DoWork += testForReconnect;
                            testForReconnectWorker.RunWorkerAsync();

                        }
                        return noReasonToShowSchedule;
                    case AppointmentSyncStatus.EnabledOn_Another_Computer:
                    case AppointmentSyncStatus.Removed:
                        try
                        {
                            // When another computer or a removal has held sync disabled for too
                            // long, sync is re-enabled for all clients.
                            if (isTakingTooLong(status))
                            {
                                log(NORMETOAdmin.ScheduleYourExamLogType.error, "Noticed that the SYE Sync was taking too long.");
                                setEnabledForAllClientsAndOnline(true, false);
                            }
                        }
                        catch (Exception) { }
                        return false;
                    case AppointmentSyncStatus.Disabled:
                        return false;
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True only when the "Enabled" element holds JSON with enabled false, manually false, and
        /// a since time more than 20 minutes before the database time. With since at 12:00, a time
        /// of 12:25 gives a cutoff of 12:05 and returns true, while 12:15 gives a cutoff of 11:55
        /// and returns false.
        /// </summary>
        public bool isTakingTooLong(string status)
        {
            int maxTimeAllowedMinutes = 20;
            string enabledstr = CNIcomponent.getStrFromXML(status, "Enabled");
            if (string.IsNullOrEmpty(enabledstr))
                return false;
            // The legacy value "1" is never reported as taking too long.
            if (enabledstr.Equals("1")) //old format, catch up
                return false; //never cleaned up if taking too long
            EA_Enable enabled = json2obj<EA_Enable>(enabledstr);
            if (enabled.enabled)
                return false;
            if (enabled.manually)
                return false;
            DateTime now = DateTime.MinValue;
            try
            {
                now = getNow();
            }
            catch (Exception) { }
            if (enabled.since < now.AddMinutes(-maxTimeAllowedMinutes))
                return true;

            return false;
        }

        public AppointmentSyncStatus getSyncStatus()
        {
            string status = readStatusInfo();
            return getSyncStatus(status);
        }

        /// <summary>
        /// Maps the "Enabled" element to a status. Missing gives Disabled, legacy "1" or enabled
        /// true gives OK, and manually disabled gives Disabled. Otherwise the disabler decides:
        /// matching this client's disablerString() gives EnabledOn_Another_Computer, and any other
        /// value gives Removed.
        /// </summary>
        public AppointmentSyncStatus getSyncStatus(string status)
        {
            string enabledstr = CNIcomponent.getStrFromXML(status, "Enabled");
            if (string.IsNullOrEmpty(enabledstr))
                return AppointmentSyncStatus.Disabled;
            if(enabledstr.Equals("1")) //old format, catch up
                return AppointmentSyncStatus.OK;
            EA_Enable enabled = json2obj<EA_Enable>(enabledstr);
            if (enabled.enabled)
                return AppointmentSyncStatus.OK;
            if (enabled.manually)
                return AppointmentSyncStatus.Disabled;

            if (enabled.disabler.Equals(disablerString()))
                return AppointmentSyncStatus.EnabledOn_Another_Computer;
            else
                return AppointmentSyncStatus.Removed;

        }

        /// <summary>
        /// Removes the marker text that scheduleAdd writes into notes, along with any copy in
        /// alerts. Clearing easyappt_xml drops the copy's record of uploads.
        /// </summary>
        public void cleanUpCopiedSchedule(Schedule s)
        {
            //do not copy over some things from the original
            s.notes = s.notes.Replace("Created on ScheduleYourExam.com", string.Empty);
            s.alerts = s.alerts.Replace("Created on ScheduleYourExam.com", string.Empty);
            s.easyappt_xml = string.Empty;
        }

        /// <summary>
        /// Pausing only sets the flag, so updates and deletes that arrive meanwhile are dropped.
        /// Resuming flags the office out of sync and runs a download right away on the calling
        /// thread. That download's out-of-sync branch is where a resync can take place.
        /// </summary>
        public void pause(bool paused)
        {
            if (paused)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.pause, "Paused updates.");
                isPaused = true;
            }

            if (!paused) //unpause
            {
                isPaused = false;
                setOutOfSync(true);
                log(NORMETOAdmin.ScheduleYourExamLogType.pause, "Paused updates are now resumed.");
                downloadDelayShort(readStatusInfo());
            }
        }

        /// <summary>
        /// Copies the refresh token and user name from the site's settings into local settings when
        /// the token differs from the stored one. The user sees a message for each outcome.
        /// </summary>
        public void downloadGmailToken(object sender, DoWorkEventArgs e)
        {
            string email_refresh_token = bean.getSetting("email_refresh_token");
            if (!string.IsNullOrEmpty(email_refresh_token))
            {
                try
                {
                    // Holds changingConfiguration, with a timeout, while comparing and writing
                    // settings. The finally block releases it and ignores SemaphoreFullException.
                    EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                
                    if (!email_refresh_token.Equals(EasyApptSettings.getValue<string>(EasyApptSettings.Settings.GmailRefreshToken)))
                    {
                        String email_user = bean.getSetting("email_user");

                        // The address is written before the token, because writing the token
                        // triggers the mail client to reconnect.
                        EasyApptSettings.setValue(EasyApptSettings.Settings.GmailAddress, email_user, false);
                        EasyApptSettings.setValue(EasyApptSettings.Settings.GmailRefreshToken, email_refresh_token,false); //setting this will trigger the reconnect mail client

                        normeto.opti.utilities.CustomMessageBox.ShowBox("SYE Info", "GMail Token updated.");
                    }
                    else
                        normeto.opti.utilities.CustomMessageBox.ShowBox("SYE Info", "GMail Token has not changed.");
                }
                finally
                {
                    try
                    {
                        EasyApptBean.changingConfiguration.Release();
                    }
                    catch (SemaphoreFullException) { }
                }
            }
            else
                normeto.opti.utilities.CustomMessageBox.ShowBox("SYE Info", "GMail Token is empty.");
        }

        private static bool isDoingSomething()
        {
            return isInProcess;
        }

        private static bool isUpdatingProviders()
        {
            return isInProcessProviders;
        }

        private static bool isCurrentProcess()
        {
            // True when the calling thread is the one that currently owns oneAtATime.
            if (currentProcessingThread == null)
                return false;
            return Thread.CurrentThread.Equals(currentProcessingThread);
        }

        /// <summary>
        /// Entry gate for all sync work, paired with okGo. It refuses to run once the client has
        /// errored out. A thread that already owns the gate only increments threadsDeep, so nested
        /// calls do not block on themselves.
        /// </summary>
        private static void holdup()
        {
            if (isClientErroredOut)
                throw new ApplicationException("Client closed due to errors");
            // Example: while the owner thread runs downloadDelayShort, resyncAppointments may
            // reach holdup again. threadsDeep goes 0 to 1, and the matching okGo brings it back to
            // 0 without releasing.
            if (isCurrentProcess())
                threadsDeep++;
            else
                wait();
        }

        private static void wait()
        {
            // If the five hours pass without a release, WaitOne returns and this thread proceeds
            // and takes ownership all the same.
            oneAtATime.WaitOne(5 * 60 * 60 * 1000); //5 hours timeout
            currentProcessingThread = Thread.CurrentThread;
        }

        /// <summary>
        /// Undoes one holdup. Nested levels only count down. The outermost level clears the owner
        /// and releases oneAtATime. A release with nothing to release throws
        /// SemaphoreFullException, which is ignored.
        /// </summary>
        private static void okGo()
        {
            if (threadsDeep > 0)
                threadsDeep--;
            else
            {
                currentProcessingThread = null;
                try
                {
                    oneAtATime.Release();
                }
                catch (SemaphoreFullException) { }
            }
        }

        /// <summary>
        /// Worker adapter. It unpacks { status, reloadSchedule } like downloadDelayLong and calls
        /// the synchronous overload.
        /// </summary>
        private void downloadDelayShort(object sender, DoWorkEventArgs e)
        {
            object[] arrayVal = (object[])e.Argument;
            string status = string.Empty;
            if (arrayVal.Length > 0)
                status = (string)((object[])e.Argument)[0];
            else
                status = readStatusInfo();

            EventHandler reloadSchedule = null;
            if (arrayVal.Length > 1)
                reloadSchedule = (EventHandler)((object[])e.Argument)[1];

            downloadDelayShort(status, reloadSchedule);
        }

        public void downloadDelayShort(string status)
        {
            downloadDelayShort(status, null);
        }

        /// <summary>
        /// Fetches online changes since LastUpdated and saves them locally, under the gate. It
        /// first claims the shared NextDownloadAfter slot so that only one client downloads at a
        /// time. Afterwards it resyncs when the office is out of sync.
        /// </summary>
        public void downloadDelayShort(string status, EventHandler reloadSchedule)
        {
            try
            {
                holdup();//have to for the short blocks

                int secondsToDelay = 15; //this timer gets reset after it runs.
                DateTime now = DateTime.MaxValue;
                try
                {
                    // Without database time nothing is attempted. The finally block still releases
                    // the gate.
                    now = getNow();
                }
                catch (Exception ex)
                {
                    log(NORMETOAdmin.ScheduleYourExamLogType.error, Logger.ExceptionString(ex, false));
                    return;
                }
                DateTime NextDownloadAfter = DateTime.MaxValue;
                if (DateTime.TryParse(CNIcomponent.getStrFromXML(status, "NextDownloadAfter"), out NextDownloadAfter)) //should always be found at this point
                {
                    // Another pass set a NextDownloadAfter still in the future, so this pass
                    // stops.
                    if (now < NextDownloadAfter)
                    {
                        Logger.Write("OnlineAppointmentDownload canceled because of recent download activity");
                        return; //We should only be running this once in every x seconds to not have two or more parts of this program download appointments at the same time. (is it a problem).  
                    }
                }

                // Claims the slot by writing now plus 15 s. The status is then re-read and the
                // stored value compared as text, because a later writer overwrites it.
                saveStatusInfo("NextDownloadAfter", now.AddSeconds(secondsToDelay).ToString());



                DateTime lastDownload = DateTime.MaxValue;
                status = readStatusInfo();
                if (DateTime.TryParse(CNIcomponent.getStrFromXML(status, "LastUpdated"), out lastDownload)) //should always be found at this point
                {
                    DateTime recentNextAfter = DateTime.MinValue;
                    if(DateTime.TryParse(CNIcomponent.getStrFromXML(status, "NextDownloadAfter"), out recentNextAfter))
                    {
                        // Example: this client writes 10:00:15, and another client writes 10:00:17
                        // before the re-read. The strings differ, so this client leaves the
                        // download to the other.
                        if(! now.AddSeconds(secondsToDelay).ToString().Equals(recentNextAfter.ToString()))
                        {
                            Logger.Write("OnlineAppointmentDownload cancelled because NextDownloadAfter was not from this client");
                            return;  //If the NextDownloadAfter is confirmed as our message then move on, otherwise go away.
                        }
                    }

                    try
                    {
                        log(NORMETOAdmin.ScheduleYourExamLogType.check, "Doing the download to check for changes");
                        // Fetches every online change since lastDownload. When LastUpdated is
                        // missing, this block is skipped and only the out-of-sync check runs.
                        List<OnlineAppointment> appts = bean.getAppointmentChanges(lastDownload);
                        if (appts.Count > 0)
                        {
                            try
                            {
                                // Pushes the next download back by 10 s per change. With 8
                                // changes, NextDownloadAfter becomes now plus 80 s, replacing the
                                // 15 s claim.
                                if (appts.Count > 3) //if more than 3 then slow it down because the NORMETO database cannot handle the load.
                                {
                                    saveStatusInfo("NextDownloadAfter", now.AddSeconds(10 * appts.Count).ToString());
                                }
                            
                                StringBuilder clientMsg = new StringBuilder();
                                clientMsg.AppendLine("Downloaded " + appts.Count + " changes from online scheduling website:").AppendLine();
                                Logger.Write(clientMsg.ToString());
                                log(NORMETOAdmin.ScheduleYourExamLogType.download, "Downloaded " + appts.Count + " appointments");

                                List<EA_Location_Message> messages = new List<EA_Location_Message>();
                                foreach (OnlineAppointment a in appts)
                                {
                                    StringBuilder line = new StringBuilder();
                                    line.Append("Time of Appointment: ").Append(NORMETOAdmin.displayDate(a.start)).Append(" ").AppendLine(NORMETOAdmin.displayTime(a.start));
                                    // A patient missing online still produces a message, with a
                                    // placeholder name.
                                    OnlinePerson np = bean.getPatient(a.customerid);
                                    if (np != null)
                                        line.Append("Patient: ").Append(np.last_name).Append(", ").AppendLine(np.first_name);
                                    else
                                        line.AppendLine("Patient: PATIENT_NOT_FOUND");
                                    line.Append("Provider: ").AppendLine(admin.getEmpName(a.providerid, allemps)).AppendLine();

                                    EA_Location_Message em = new EA_Location_Message();
                                    em.downloaded = now;
                                    em.locid = a.locationid;
                                    em.message = line.ToString();
                                    messages.Add(em);
                                }

                                // On offices not set up as remote, the messages getDisplayMessages
                                // reports as handled are dropped. The rest are queued in the
                                // status for downloadDelayLong to show later. Remote offices queue
                                // everything.
                                if (!IniSettings.GetIniValue<bool>(IniSettings.Settings.ConfiguredForARemoteOffice)) 
                                {
                                    List<EA_Location_Message> downloaded = getDisplayMessages(messages, clientMsg.ToString());
                                    foreach (EA_Location_Message d in downloaded.ToArray())
                                    {
                                        messages.Remove(d);
                                    }
                                }
                                if (messages != null && messages.Count > 0)
                                    addQueueMessages(messages);

                                if(reloadSchedule != null) //The EventHandler will try to use the GUI thread to reloadSchedule (so that this thread doesnt have to make progress while blocking).
                                    reloadSchedule(null,null);
                            }
                            catch (InvalidOperationException ex)
                            {
                                // Only the "Collection was modified" form of this exception is
                                // logged and tolerated. Any other propagates out of this method.
                                if (ex.Message.Equals("Collection was modified; enumeration modification may not execute."))
                                    log(ex);
                                else
                                    throw;
                            }
                        }

                        // LastUpdated moves forward before the changes are saved. A disconnected
                        // client never advances it.
                        if (!disconnectedClient)
                        {
                            saveStatusInfo("LastUpdated", now.ToString());
                        }

                        try
                        {
                            foreach (OnlineAppointment a in appts)
                            {
                                // Ids at or above this threshold are saved as new local
                                // appointments through scheduleAdd. Lower ids go to
                                // scheduleUpdate.
                                if (a.id >= 90000000) //do this so we don't copy the appointment back to the original
                                {//Make a copy of the appointment and save it locally
                                    scheduleAdd(a);
                                }
                                else //update the copy of the appointment that was saved
                                    scheduleUpdate(a);
                            }
                        }
                        catch (ApplicationException ex)
                        {
                            //in the event that the appointment downloads are messed up, try again: add it back in to the database online so we can download it again later.
                            saveStatusInfo("LastUpdated", lastDownload.ToString());

                            log(ex);
                            Logger.MessageBoxShow(ex.Message, ex);
                        }
                        catch (Exception ex)
                        {
                            //in the event that the appointment downloads are messed up, try again: add it back in to the database online so we can download it again later.
                            saveStatusInfo("LastUpdated", lastDownload.ToString());

                            log(ex);
                            Logger.MessageBoxShow(ex);
                        }
                    }
                    finally
                    {
                        // Runs whether or not the fetch and save succeeded.
                        closeConnection();
                    }
                }

                // Runs even when LastUpdated was missing. Only the client that gets the lock with
                // false performs resyncAppointments. The call with true comes after the resync.
                if (isOutOfSyncOffice(status))
                {
                    if (getSynchronizeLockForAllClientsAndOnline(false)) //check for flag
                    {//Synchronization works because the createOfficeFile is atomic (only one client can win the argument about who gets to update the SYE database)
                        resyncAppointments(null,null); 
                        getSynchronizeLockForAllClientsAndOnline(true);
                    }
                }
            }
            finally
            {
                okGo();
            }
        }

        /// <summary>
        /// Adds download messages to the queue held under the dmesg key of the status. It skips
        /// messages whose text is already queued and messages downloaded 14 days or more ago. The
        /// read-modify-write happens under changingStatus.
        /// </summary>
        private void addQueueMessages(List<EA_Location_Message> messages)
        {
            DateTime Date = NORMETOClock.getNow().AddDays(-14);

            try
            {
                EasyApptBean.changingStatus.WaitOne(EasyApptBean.statusTimeout);
                string status = readStatusInfo();
                List<EA_Location_Message> cMessages = json2obj<List<EA_Location_Message>>(CNIcomponent.getStrFromXML(status, dmesg));
                if (cMessages == null)
                    cMessages = new List<EA_Location_Message>();

                foreach(EA_Location_Message nM in messages.ToArray())
                {
                    bool found = false;
                    foreach (EA_Location_Message cM in cMessages.ToArray())
                    {
                        // Duplicates are matched on message text only, not on downloaded time or
                        // location.
                        if (cM.message.Equals(nM.message))
                            found = true;
                    }

                    if(!found && nM.downloaded > Date)
                        cMessages.Add(nM);
                }

                status = CNIcomponent.updateXML(status, dmesg, obj2json(cMessages));
                // The updated status is written with writeINIData, bypassing saveStatusInfo.
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.office_sched_sys, status);
            } finally {
                try
                {
                    EasyApptBean.changingStatus.Release();
                }
                catch (SemaphoreFullException) { }
            }
        }

        /// <summary>
        /// Removes shown messages from the queue. A message counts as shown only when both its text
        /// and the string form of its downloaded time match. Null or empty input returns before
        /// touching the semaphore.
        /// </summary>
        private void removeQueueMessages(List<EA_Location_Message> messages)
        {
            if (messages == null || messages.Count == 0)
                return;
            try
            {
                EasyApptBean.changingStatus.WaitOne(EasyApptBean.statusTimeout);
                string status = readStatusInfo();
                List<EA_Location_Message> cMessages = json2obj<List<EA_Location_Message>>(CNIcomponent.getStrFromXML(status, dmesg));
                if (cMessages == null)
                    cMessages = new List<EA_Location_Message>();

                // Both loops walk ToArray copies, so removing from the lists inside the loop is
                // allowed. Each matched entry is removed from the input list, so it can remove at
                // most one later queued entry.
                foreach (EA_Location_Message cM in cMessages.ToArray())
                {
                    foreach (EA_Location_Message rM in messages.ToArray())
                    {
                        if (cM.message.Equals(rM.message) && cM.downloaded.ToString().Equals(rM.downloaded.ToString()))
                        {
                            cMessages.Remove(cM);
                            messages.Remove(rM);
                        }
                    }
                }

                status = CNIcomponent.updateXML(status, dmesg, obj2json(cMessages));
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.office_sched_sys, status);
            }
            finally
            {
                try
                {
                    EasyApptBean.changingStatus.Release();
                }
                catch (SemaphoreFullException) { }
            }
        }

        /// <summary>
        /// Pops up messages according to ReminderOption and returns the messages it treats as
        /// handled; callers drop those from the queue. 2 returns all with no popup. 1 pops up and
        /// returns only this location's messages. 0 pops up only the header and returns all. Any
        /// other value returns none.
        /// </summary>
        private List<EA_Location_Message> getDisplayMessages(List<EA_Location_Message> messages, string clientMsg)
        {
            int reminderOption = EasyApptSettings.getValue<int>(EasyApptSettings.Settings.ReminderOption);
            StringBuilder current = new StringBuilder();
            switch (reminderOption)
            {
                case 2://Allways
                    return messages;
                case 1://Current Office
                    List<EA_Location_Message> d = new List<EA_Location_Message>();
                    foreach (EA_Location_Message m in messages.ToArray())
                    {
                        if (m.locid.Equals(admin.locid))
                        {
                            current.AppendLine(m.message);
                            d.Add(m);
                        }
                    }
                    // Under option 1, no popup appears when none of the messages match
                    // admin.locid.
                    if(current.Length > 0)
                        launchPopupInAnotherThread(clientMsg.ToString() + Environment.NewLine + current.ToString(), "Online Scheduling");
                    return d;
                case 0://Never
                    launchPopupInAnotherThread(clientMsg.ToString(), "Online Scheduling");
                    return messages;
                default://Unexpected Value
                    return new List<EA_Location_Message>();
            }
        }

        /// <summary>
        /// Saves one downloaded online appointment as a new local schedule entry. Its local id is
        /// then sent back online through updateAppointmentID. Errors are logged and not rethrown,
        /// so the caller's loop continues with the next appointment.
        /// </summary>
        private void scheduleAdd(OnlineAppointment a)
        {
            AddWrapper wr = null;
            if (a == null)
                return;

            string email_with_provider_notice = string.Empty;

            // Customer ids at or above this threshold are mapped to local patient ids through
            // pat_ID_map. An id not yet in the map is created through patientAdd and then cached.
            if (a.customerid >= 70000000)
            {
                if (pat_ID_map.ContainsKey(a.customerid))
                {
                    int newPatID = 0;
                    if (pat_ID_map.TryGetValue(a.customerid, out newPatID))
                        a.customerid = newPatID;
                }
                else
                {
                    OnlinePerson np = bean.getPatient(a.customerid);
                    log(NORMETOAdmin.ScheduleYourExamLogType.download, "Online Patient: " + toString(np));
                    if (np != null)
                    {
                        patientAdd(np, a.providerid, a.locationid);
                        // patientAdd left the id at 0, so no appointment is saved for this
                        // patient.
                        if (np.id == 0)
                            return;
                        pat_ID_map.Add(a.customerid, np.id);
                        a.customerid = np.id;

                        // Carries a duplicate warning from the patient's notes onto the
                        // appointment notes.
                        if (!string.IsNullOrEmpty(np.notes) && np.notes.Contains("Possible Duplicate Record"))
                            a.notes = "Possible Duplicate Patient Record\r\n" + a.notes;
                    }
                    else
                    {
                        log(NORMETOAdmin.ScheduleYourExamLogType.error, "Online Patient information not downloaded " + a.customerid);
                        OnlineAppointment lookAtIt = bean.getAppointment(a.id);
                        // Proceeds only when the site still has this appointment with the same
                        // customer id. A notice block is then added to the alerts, and the
                        // customer id stays unmapped.
                        if (lookAtIt == null || lookAtIt.customerid != a.customerid) //won't try again if it has already been updated
                            return;

                        email_with_provider_notice = " ###  DO NOT DELETE ###\r\n" +
                            "Patient: " + a.customerid + "\r\n" +
                            "Error was encountered downloading patient info.  A patient will show up for this appointment, check for emails about this appointment from the online scheduler.\r\n";
                    }
                }
            }

            Schedule s = toSchedule(a);

            string insurance = string.Empty;
            Patient p = admin.getPatient(a.customerid, out wr);
            if (string.IsNullOrEmpty(insurance))
            {
                if (p != null)
                {
                    string preferString = "";
                    if (!p.getValue("LL").Equals(""))
                    {
                        preferString = "\r\nPrefer: " + p.getValue("LL");
                    }
                    // Contact block: name, cell, home, work and other phones, plus a "Prefer:"
                    // line only when that value is non-empty. The whole block is trimmed.
                    insurance = (p.getName(out wr) +
                    "\r\nCell:" + NORMETOAdmin.displayPh(p.getValue("MM"), true) +
                    "\r\nHm:" + NORMETOAdmin.displayPh(p.patient_home_phone, true) +
                    "\r\nWk:" + NORMETOAdmin.displayPh(p.patient_work_phone, true) +
                    "\r\nOther:" + NORMETOAdmin.displayPh(p.getValue("J"), true) +
                    preferString).Trim();
                }
            }

            // The PMSX version replaces alerts with the online notes. Other versions append to
            // whatever toSchedule put there.
            if (CrystalGUI.currentVersion == CrystalGUI.Version.PMSX)
            {
                s.alerts = a.notes;
            }
            else
            {
                s.alerts += a.notes;
            }
            s.alerts = email_with_provider_notice + s.alerts;

            // This marker line is what cleanUpCopiedSchedule strips from copies.
            s.notes = "Created on ScheduleYourExam.com" + "\r\n" + insurance;

            // Cleared before saving. After updateSched, s.schedid is read as the local id to send
            // back online.
            s.schedid = 0;

            Schedule dummy = null;
            Employee savedEmp = admin.currentEmp; //warning do not use await or  the thread may not resume to this point
            try
            {
                admin.currentEmp = new Employee(-5); //temporarily set the current emp to the SYE_EMPLOYEE so that the logs say SYE
                if (admin.updateSched(s, dummy, true, false,true) !=  NORMETOAdmin.UpdateStatus.Success) // do not allow new patient creation
                    throw new ApplicationException("ScheduleYourExam.com Error: Error in adding new appointment from website " + a.id + ".");
                // A false result means the site did not accept the local id. If this appointment
                // was already downloaded elsewhere, the copy just saved is deleted; otherwise the
                // failure is reported.
                if (bean.updateAppointmentID(a.id, s.schedid))
                {
                    log(NORMETOAdmin.ScheduleYourExamLogType.Save, "Save Downloaded:" + toString(s));
                    saveInsuranceToPat(email_with_provider_notice, p);
                }
                else //appointment in a race condition with another computer for the same patient - clear out one of the duplicates if we didn't get updated 
                {
                    if (isAppointmentAlreadyDownloaded(s))
                    {
                        log(NORMETOAdmin.ScheduleYourExamLogType.error, "Removing Duplicate Download:" + toString(s));
                        admin.deleteSched(s);
                    }
                    else
                        throw new ApplicationException("ScheduleYourExam.com Error: Error in adding new appointment from website " + s.schedid
                            + " Check to see if another client handled it.");
                }
            }
            catch (Exception ex)
            {
                log(ex);
                Logger.WriteError(ex);
            }
            finally
            {
                // Restores the real employee on every path. Later edits then are not logged as the
                // sync employee, and appointmentUpdate's -5 check no longer applies.
                admin.currentEmp = savedEmp;
            }
        }
    }
}
